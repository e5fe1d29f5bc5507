/*
 * Declares the COM dispatch interface named IPmFlexRaySelectedController, which pairs an offline
 * configuration with a FlexRay controller, both as read-only properties.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmFlexRaySelectedController", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRaySelectedControllerInternal
    {
        IPmFlexRayOfflineConfiguration OfflineConfiguration
        {
            [Description("")]
            get;
        } // end of ReadOnly Property OfflineConfiguration

        /// <summary>
        /// Only a getter is declared, so the controller cannot be replaced through this interface.
        /// </summary>
        IPmFlexRayController Controller
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Controller

    } // end of interface IPmFlexRaySelectedControllerInternal
}
