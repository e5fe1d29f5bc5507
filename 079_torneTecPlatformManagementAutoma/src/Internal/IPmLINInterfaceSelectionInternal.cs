using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmLINInterfaceSelection, with the same shape as the K-Line form.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmLINInterfaceSelection", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINInterfaceSelectionInternal
    {
        /// <summary>
        /// Switches between automatic assignment and the explicit channel.
        /// </summary>
        bool AutomaticAssignment
        {
            [Description("")]
            get;
            set;
        } // end of Property AutomaticAssignment

        IPmLINSelectedChannel SelectedChannel
        {
            [Description("")]
            get;
        } // end of ReadOnly Property SelectedChannel

        IPmLINInterfaceVendors Vendors
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Vendors

        /// <summary>
        /// Lists the channels that can be chosen.
        /// </summary>
        IPmLINChannels AvailableChannels
        {
            [Description("")]
            get;
        } // end of ReadOnly Property AvailableChannels

    } // end of interface IPmLINInterfaceSelectionInternal
}
