// Files of this part import these namespaces of other assemblies; declared here so their using
// directives resolve.
namespace torneTec.Common.Migration.RTPlatform
{
}

namespace torneTec.HostCoreServer.Maestro.Utils
{
}

namespace torneTec.HostCoreServer.Migration
{
}

namespace torneTec.HostCoreServer.Versioning
{
}

namespace torneTec.HostCoreServer.CoreMessages
{
}

namespace torneTec.HostCoreServer.SystemConfiguration.Migration
{
}

namespace torneTec.HostCoreServer.SystemConfiguration.Export
{
}
