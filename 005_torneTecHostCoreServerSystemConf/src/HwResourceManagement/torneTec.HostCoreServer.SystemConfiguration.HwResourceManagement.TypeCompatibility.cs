/*
 * Result of the type checks in IResourceTypeManager; None is value 0, the default.
 */
namespace torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement
{
    public enum TypeCompatibility : int
    {
        None,
        Ok,
        Reconfigure,
        Incompatible
    }
}
