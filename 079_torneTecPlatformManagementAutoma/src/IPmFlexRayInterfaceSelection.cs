/*
 * Lets COM clients choose a platform's FlexRay controller. SelectedController, Vendors and
 * AvailableControllers are read-only entry points, and AvailableControllers uses the same
 * IPmFlexRayControllers type as each interface's Controllers.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Selects the FlexRay controller that a platform uses.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayInterfaceSelection
    {
        /// <summary>
        /// The only member of this interface that can be set.
        /// </summary>
        [MethodOrigin(typeof(IPmFlexRayInterfaceSelectionInternal))]
        bool AutomaticAssignment { [Description("")] get; set; }

        [MethodOrigin(typeof(IPmFlexRayInterfaceSelectionInternal))]
        IPmFlexRaySelectedController SelectedController { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRayInterfaceSelectionInternal))]
        IPmFlexRayInterfaceVendors Vendors { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRayInterfaceSelectionInternal))]
        IPmFlexRayControllers AvailableControllers { [Description("")] get; }
    }
}
