// The files of this part import these namespaces with "using" but take no type from them;
// declaring them here lets those using directives resolve.
namespace torneTec.Common.Metadata
{
}

namespace CmnDSGlobalTypes
{
}
