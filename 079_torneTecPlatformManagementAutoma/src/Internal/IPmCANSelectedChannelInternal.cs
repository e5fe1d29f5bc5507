/*
 * Reports the selected CAN channel through two read-only views: the offline configuration and the
 * channel object.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANSelectedChannel", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANSelectedChannelInternal
    {
        IPmCANOfflineConfiguration OfflineConfiguration { [Description("")] get; }
        IPmCANChannel Channel { [Description("")] get; }
    }
}
