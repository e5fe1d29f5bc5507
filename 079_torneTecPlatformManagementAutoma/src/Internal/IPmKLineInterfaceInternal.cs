using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmKLineInterface; only K-Line lets the user identifier be written.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmKLineInterface", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineInterfaceInternal
    {
        string Name
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Name

        string SerialNumber
        {
            [Description("")]
            get;
        } // end of ReadOnly Property SerialNumber

        IPmKLineInterfaceVendor Vendor
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Vendor

        /// <summary>
        /// Check this before writing UserIdentifier, since the device may not support a flashed
        /// identifier.
        /// </summary>
        bool FlashUserIdentifierSupported
        {
            [Description("")]
            get;
        } // end of ReadOnly Property FlashUserIdentifierSupported

        /// <summary>
        /// Writable; see FlashUserIdentifierSupported.
        /// </summary>
        string UserIdentifier
        {
            [Description("")]
            get;
            set;
        } // end of Property UserIdentifier

        /// <summary>
        /// The channels on this interface.
        /// </summary>
        IPmKLineChannels Channels
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Channels

    } // end of interface IPmKLineInterfaceInternal
}
