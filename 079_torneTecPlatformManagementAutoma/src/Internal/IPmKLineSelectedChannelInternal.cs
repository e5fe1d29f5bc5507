using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Pairs the offline choice with the resolved channel.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmKLineSelectedChannel", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineSelectedChannelInternal
    {
        IPmKLineOfflineConfiguration OfflineConfiguration
        {
            [Description("")]
            get;
        } // end of ReadOnly Property OfflineConfiguration

        /// <summary>
        /// The channel behind the current selection.
        /// </summary>
        IPmKLineChannel Channel
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Channel

    } // end of interface IPmKLineSelectedChannelInternal
}
