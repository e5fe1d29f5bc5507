/*
 * Exposes to COM dispatch clients five read-write integers for the USB configuration, interface,
 * alternate setting and endpoint numbers of an XCP-on-USB link.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonUSBSettings
    {
        /// <summary>
        /// Each setter accepts any int, including negatives. The interface enforces no range, so
        /// any validation rests with the implementing class.
        /// </summary>
        [MethodOriginAttribute(typeof(IPmXCPonUSBSettingsInternal))]
        int CMD_STIMEndpointNumber { [Description("")] get; set; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBSettingsInternal))]
        int RES_ERR_DAQEndpointNumber { [Description("")] get; set; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBSettingsInternal))]
        int AlternateSettingNumber { [Description("")] get; set; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBSettingsInternal))]
        int InterfaceNumber { [Description("")] get; set; }

        [MethodOriginAttribute(typeof(IPmXCPonUSBSettingsInternal))]
        int ConfigurationNumber { [Description("")] get; set; }
    }
}
