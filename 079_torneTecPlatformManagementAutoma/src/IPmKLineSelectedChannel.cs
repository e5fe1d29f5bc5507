/*
 * Pairs the two read-only views of the current K-Line channel choice: an offline configuration and
 * a channel object. A COM client can inspect both through this interface but cannot replace them
 * here.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineSelectedChannel
    {
        [MethodOrigin(typeof(IPmKLineSelectedChannelInternal))]
        IPmKLineOfflineConfiguration OfflineConfiguration
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmKLineSelectedChannelInternal))]
        IPmKLineChannel Channel
        {
            [Description("")]
            get;
        }

    }
}
