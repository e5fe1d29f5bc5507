/*
 * Reports five read-only CCP session state flags, each typed as ECUStateFlag: CAL, DAQ, RESUME,
 * STORE and RUN.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPSessionStates", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPSessionStatesInternal
    {
        ECUStateFlag CAL { [Description("")] get; }
        ECUStateFlag DAQ { [Description("")] get; }
        ECUStateFlag RESUME { [Description("")] get; }
        ECUStateFlag STORE { [Description("")] get; }
        ECUStateFlag RUN { [Description("")] get; }
    }
}
