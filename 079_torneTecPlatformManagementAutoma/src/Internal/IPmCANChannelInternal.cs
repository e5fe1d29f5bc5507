/*
 * Describes one CAN channel: the interface that owns it, its controller index, and a Select
 * action.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// The attribute pairs this declaration with the IDispatch interface name IPmCANChannel in the
    /// Automation namespace.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANChannel", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANChannelInternal
    {
        IPmCANInterface Interface { [Description("")] get; }
        int ControllerIndex { [Description("")] get; }
        [Description("")]
        void Select();
    }
}
