/*
 * Describes one controller of a FlexRay interface to COM clients: Interface leads to an
 * IPmFlexRayInterface, ControllerIndex is a read-only number, and Select takes no arguments, so it
 * acts on this controller.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// One controller of a FlexRay interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayController
    {
        [MethodOrigin(typeof(IPmFlexRayControllerInternal))]
        IPmFlexRayInterface Interface { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRayControllerInternal))]
        int ControllerIndex { [Description("")] get; }

        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayControllerInternal))]
        void Select();
    }
}
