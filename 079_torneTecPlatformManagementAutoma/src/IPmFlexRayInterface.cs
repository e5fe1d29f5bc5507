/*
 * Describes one external FlexRay interface to COM clients through read-only properties only: its
 * name and serial number, its vendor object, and the collection of its controllers, whose items in
 * turn expose an Interface property of this type.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// This interface represents an external FlexRay interface object.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayInterface
    {
        [MethodOrigin(typeof(IPmFlexRayInterfaceInternal))]
        string Name { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRayInterfaceInternal))]
        string SerialNumber { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRayInterfaceInternal))]
        IPmFlexRayInterfaceVendor Vendor { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRayInterfaceInternal))]
        IPmFlexRayControllers Controllers { [Description("")] get; }
    }
}
