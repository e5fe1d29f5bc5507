/*
 * Declares the members of the COM dispatch interface named IPmFlexRayControllers, a read-only
 * collection of FlexRay controllers that can be counted, enumerated and looked up.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmFlexRayControllers", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayControllersInternal
    {
        int Count
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Count

        [Description("")]
        IEnumerator GetEnumerator();

        [Description("")]
        IPmFlexRayController Item(object Index);

        /// <summary>
        /// Looks a controller up by an int controller index, unlike Item, which takes any object as
        /// its key.
        /// </summary>
        [Description("")]
        IPmFlexRayController ItemByControllerIndex(int ControllerIndex);

    } // end of interface IPmFlexRayControllersInternal
}
