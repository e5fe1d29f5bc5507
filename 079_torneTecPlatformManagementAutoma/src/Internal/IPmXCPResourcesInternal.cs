/*
 * Declares the same four ECUStateFlag properties as the protection-state interface, returned by
 * IPmXCPECUInformation.Resources. Adding a resource to one interface without the other would leave
 * the two shapes out of step.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPResources", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPResourcesInternal
    {
        ECUStateFlag CAL_PAG
        {
            [Description("")]
            get;
        }

        ECUStateFlag DAQ
        {
            [Description("")]
            get;
        }

        ECUStateFlag STIM
        {
            [Description("")]
            get;
        }

        ECUStateFlag PGM
        {
            [Description("")]
            get;
        }
    }
}
