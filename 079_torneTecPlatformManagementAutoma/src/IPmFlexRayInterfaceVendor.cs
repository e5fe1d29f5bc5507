/*
 * Describes one FlexRay interface vendor to COM clients through three read-only properties: its
 * name, an offline configuration, and the collection of available interfaces, each of which
 * exposes a Vendor property of this type.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// One vendor of FlexRay interfaces.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayInterfaceVendor
    {
        [MethodOrigin(typeof(IPmFlexRayInterfaceVendorInternal))]
        string Name { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRayInterfaceVendorInternal))]
        IPmFlexRayOfflineConfiguration OfflineConfiguration { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRayInterfaceVendorInternal))]
        IPmFlexRayInterfaces AvailableInterfaces { [Description("")] get; }
    }
}
