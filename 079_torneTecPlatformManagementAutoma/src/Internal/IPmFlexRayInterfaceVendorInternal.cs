using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmFlexRayInterfaceVendor; each vendor carries its own offline configuration
    /// and interface list.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmFlexRayInterfaceVendor", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayInterfaceVendorInternal
    {
        string Name
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Name

        /// <summary>
        /// Offline selection is reached per vendor, so it is available without the interfaces
        /// listed below.
        /// </summary>
        IPmFlexRayOfflineConfiguration OfflineConfiguration
        {
            [Description("")]
            get;
        } // end of ReadOnly Property OfflineConfiguration

        IPmFlexRayInterfaces AvailableInterfaces
        {
            [Description("")]
            get;
        } // end of ReadOnly Property AvailableInterfaces

    } // end of interface IPmFlexRayInterfaceVendorInternal
}
