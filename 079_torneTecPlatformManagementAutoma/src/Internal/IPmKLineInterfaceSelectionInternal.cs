using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmKLineInterfaceSelection; K-Line selects a channel, where FlexRay selects a
    /// controller.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmKLineInterfaceSelection", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineInterfaceSelectionInternal
    {
        /// <summary>
        /// Switches between automatic assignment and the explicit channel selection.
        /// </summary>
        bool AutomaticAssignment
        {
            [Description("")]
            get;
            set;
        } // end of Property AutomaticAssignment

        IPmKLineSelectedChannel SelectedChannel
        {
            [Description("")]
            get;
        } // end of ReadOnly Property SelectedChannel

        IPmKLineInterfaceVendors Vendors
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Vendors

        /// <summary>
        /// Lists the channels available to choose from.
        /// </summary>
        IPmKLineChannels AvailableChannels
        {
            [Description("")]
            get;
        } // end of ReadOnly Property AvailableChannels

    } // end of interface IPmKLineInterfaceSelectionInternal
}
