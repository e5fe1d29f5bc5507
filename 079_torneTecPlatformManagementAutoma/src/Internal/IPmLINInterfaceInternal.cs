using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmLINInterface; its identity members are read-only.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmLINInterface", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINInterfaceInternal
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

        IPmLINInterfaceVendor Vendor
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Vendor

        /// <summary>
        /// The channels on this interface.
        /// </summary>
        IPmLINChannels Channels
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Channels

    } // end of interface IPmLINInterfaceInternal
}
