// PluginLoaderCoreComponent.cs imports these namespaces and takes no type from them; no part
// declares a type in them, so they are declared here (empty) for the using directives to resolve.
namespace torneTec.HostCoreServer.DataModelDisplay.Functions
{
}

namespace torneTec.HostCoreServer.Runtime
{
}
