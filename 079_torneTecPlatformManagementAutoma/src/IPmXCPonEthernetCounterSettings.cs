/*
 * Exposes one read-write switch, PacketCounterValidation, to COM clients through IDispatch; its
 * MethodOrigin names IPmXCPCounterSettingsInternal, not an Ethernet-specific interface.
 */
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonEthernetCounterSettings
    {
        [MethodOrigin(typeof(IPmXCPCounterSettingsInternal))]
        bool PacketCounterValidation
        {
            [Description("")]
            get;
            set;
        }
    }
}
