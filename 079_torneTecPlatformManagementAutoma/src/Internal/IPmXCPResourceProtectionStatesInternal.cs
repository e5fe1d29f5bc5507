/*
 * Exposes four read-only ECUStateFlag values, one per named resource. It has the same member names
 * and types as IPmXCPResourcesInternal, so the two are told apart only by which
 * IPmXCPECUInformation property returns them.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmXCPResourceProtectionStatesInternal Interface
    /// </summary>
    [Description("IPmXCPResourceProtectionStatesInternal Interface")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPResourceProtectionStates", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPResourceProtectionStatesInternal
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
