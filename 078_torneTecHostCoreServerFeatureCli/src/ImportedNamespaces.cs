// InventorySection.cs imports these two namespaces of other assemblies but uses no type of
// them; declared here so its using directives resolve.
namespace torneTec.Hds.Model.Fasi.FunctionCategory
{
}

namespace torneTec.HostCoreServer.RTPlatform.BaseTypes
{
}
