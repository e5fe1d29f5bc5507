// Files of this part import these namespaces of other assemblies and take no type from them; no
// part declares a type in them, so they are declared here (empty) for the using directives to resolve.
namespace torneTec.HostCoreServer.DataModelComponentSpecific.Validation
{
}

namespace torneTec.HostCoreServer.DataModelComponentSpecific.TestEntity
{
}

namespace torneTec.HostCoreServer.DataModelComponentSpecific.HardwareManager
{
}

namespace torneTec.HostCoreServer.Modeling
{
}

namespace torneTec.HostCoreServer.MessageLogger
{
}

namespace torneTec.HostCoreServer.Tools
{
}

namespace torneTec.HostCoreServer.Configuration
{
}

namespace torneTec.HostCoreServer.MainboardConfiguration.Core.SubArraufbau
{
}

namespace torneTec.HostCoreServer.Translation.Translators
{
}

namespace torneTec.Common.Foundation.BasicDataStructures.Types
{
}
