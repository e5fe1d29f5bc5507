/*
 * Read-only view of the current LIN channel choice, reached through
 * IPmLINInterfaceSelection.SelectedChannel. It pairs an offline configuration with a channel
 * object.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINSelectedChannel
    {
        [MethodOrigin(typeof(IPmLINSelectedChannelInternal))]
        IPmLINOfflineConfiguration OfflineConfiguration
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmLINSelectedChannelInternal))]
        IPmLINChannel Channel
        {
            [Description("")]
            get;
        }

    }
}
