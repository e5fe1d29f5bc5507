/*
 * Reports an offline FlexRay controller choice to COM clients through the read-only Vendor,
 * UserIdentifier and ControllerIndex properties.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// The FlexRay controller chosen while no interface is connected.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayOfflineConfiguration
    {
        /// <summary>
        /// Takes the identifier and the controller index in one call; because the interface has no
        /// setters, this is its only member that changes anything.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayOfflineConfigurationInternal))]
        void Select(string UserIdentifier, int ControllerIndex);

        [MethodOrigin(typeof(IPmFlexRayOfflineConfigurationInternal))]
        IPmFlexRayInterfaceVendor Vendor { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRayOfflineConfigurationInternal))]
        string UserIdentifier { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRayOfflineConfigurationInternal))]
        int ControllerIndex { [Description("")] get; }
    }
}
