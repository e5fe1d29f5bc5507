/*
 * Describes a CAN interface vendor with its name, its offline configuration and the interfaces
 * listed for it.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANInterfaceVendor", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANInterfaceVendorInternal
    {
        string Name { [Description("")] get; }
        /// <summary>
        /// Each vendor exposes its own offline configuration, which in turn refers back to a vendor
        /// through its Vendor property.
        /// </summary>
        IPmCANOfflineConfiguration OfflineConfiguration { [Description("")] get; }
        IPmCANInterfaces AvailableInterfaces { [Description("")] get; }
    }
}
