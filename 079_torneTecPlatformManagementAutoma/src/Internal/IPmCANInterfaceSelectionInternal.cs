/*
 * Groups the choice of CAN channel: an automatic-assignment switch, the current selection, the
 * known vendors and the channels available to pick from.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANInterfaceSelection", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANInterfaceSelectionInternal
    {
        bool AutomaticAssignment { [Description("")] get; set; }
        /// <summary>
        /// SelectedChannel is read-only, so a choice is made through a channel's own Select or
        /// through the offline configuration's Select.
        /// </summary>
        IPmCANSelectedChannel SelectedChannel { [Description("")] get; }
        IPmCANInterfaceVendors Vendors { [Description("")] get; }
        IPmCANChannels AvailableChannels { [Description("")] get; }
    }
}
