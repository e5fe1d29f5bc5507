/*
 * Reports CAL, DAQ and PGM as read-only ECUStateFlag values, the same three members as the
 * resource protection states.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPResources", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPResourcesInternal
    {
        ECUStateFlag CAL { [Description("")] get; }
        ECUStateFlag DAQ { [Description("")] get; }
        ECUStateFlag PGM { [Description("")] get; }
    }
}
