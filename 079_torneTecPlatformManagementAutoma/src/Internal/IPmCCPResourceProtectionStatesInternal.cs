/*
 * Reports three read-only ECUStateFlag values for resource protection, one each for CAL, DAQ and
 * PGM.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPResourceProtectionStates", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPResourceProtectionStatesInternal
    {
        ECUStateFlag CAL { [Description("")] get; }
        ECUStateFlag DAQ { [Description("")] get; }
        ECUStateFlag PGM { [Description("")] get; }
    }
}
