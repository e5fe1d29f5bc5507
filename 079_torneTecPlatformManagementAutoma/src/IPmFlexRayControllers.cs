/*
 * Collects FlexRay controllers for COM clients: they iterate with GetEnumerator, count with Count,
 * and fetch one either through Item with a variant index or through ItemByControllerIndex with an
 * int.
 */
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// The collection of FlexRay controllers.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayControllers
    {
        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayControllersInternal))]
        IEnumerator GetEnumerator();

        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayControllersInternal))]
        IPmFlexRayController Item(object Index);

        [MethodOrigin(typeof(IPmFlexRayControllersInternal))]
        int Count { [Description("")] get; }

        /// <summary>
        /// Takes an int, whereas Item takes an object index.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayControllersInternal))]
        IPmFlexRayController ItemByControllerIndex(int ControllerIndex);
    }
}
