// The Working* translators import this namespace and take no type from it; no part declares a
// type in it, so it is declared here (empty) for the using directives to resolve.
namespace torneTec.HostCoreServer.Translator
{
}
