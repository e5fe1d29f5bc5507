// 075's legacy files import this namespace and take no type from it; no part declares it.
namespace torneTec.HostCoreServer.HWSystem.Plugin.VersionCompare
{
}
