/*
 * Exposes a platform's FlexRay bus configuration to COM clients. ControllerConfiguration and
 * ExternalConfigurationFileFullPath can be read and set. FibexFileReferencedByA2LFullPath,
 * CommunicationControllerSettings and the XCP key slot usage object are read-only, so clients
 * change those only through the objects returned.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Gives access to the FlexRay bus configuration of a platform.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRaySettings
    {
        [MethodOrigin(typeof(IPmFlexRaySettingsInternal))]
        FlexRayControllerConfiguration ControllerConfiguration { [Description("")] get; set; }

        [MethodOrigin(typeof(IPmFlexRaySettingsInternal))]
        string FibexFileReferencedByA2LFullPath { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRaySettingsInternal))]
        string ExternalConfigurationFileFullPath { [Description("")] get; set; }

        [MethodOrigin(typeof(IPmFlexRaySettingsInternal))]
        IPmFlexRayCommunicationControllerSettings CommunicationControllerSettings { [Description("")] get; }

        [MethodOrigin(typeof(IPmFlexRaySettingsInternal))]
        IPmXCPonFlexRayKeySlotUsage KeySlot { [Description("")] get; }
    }
}
