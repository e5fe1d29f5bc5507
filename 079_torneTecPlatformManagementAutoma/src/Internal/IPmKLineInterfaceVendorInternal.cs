using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// The K-Line vendor entry, carrying its offline configuration and interface list.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmKLineInterfaceVendor", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineInterfaceVendorInternal
    {
        string Name
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Name

        /// <summary>
        /// Offline selection is available per vendor, without hardware.
        /// </summary>
        IPmKLineOfflineConfiguration OfflineConfiguration
        {
            [Description("")]
            get;
        } // end of ReadOnly Property OfflineConfiguration

        IPmKLineInterfaces AvailableInterfaces
        {
            [Description("")]
            get;
        } // end of ReadOnly Property AvailableInterfaces

    } // end of interface IPmKLineInterfaceVendorInternal
}
