/*
 * Reports a platform's FlexRay controller selection to COM clients through two read-only
 * properties. They are an offline configuration and a controller, the same types that
 * IPmFlexRayInterfaceVendor and IPmFlexRayControllers hand out.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// The FlexRay controller that is selected for a platform.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRaySelectedController
    {
        [MethodOrigin(typeof(IPmFlexRaySelectedControllerInternal))]
        IPmFlexRayOfflineConfiguration OfflineConfiguration { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRaySelectedControllerInternal))]
        IPmFlexRayController Controller { [Description("")] get; }
    }
}
