using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// The LIN vendor entry.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmLINInterfaceVendor", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINInterfaceVendorInternal
    {
        string Name
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Name

        /// <summary>
        /// Offline selection is available per vendor.
        /// </summary>
        IPmLINOfflineConfiguration OfflineConfiguration
        {
            [Description("")]
            get;
        } // end of ReadOnly Property OfflineConfiguration

        IPmLINInterfaces AvailableInterfaces
        {
            [Description("")]
            get;
        } // end of ReadOnly Property AvailableInterfaces

    } // end of interface IPmLINInterfaceVendorInternal
}
