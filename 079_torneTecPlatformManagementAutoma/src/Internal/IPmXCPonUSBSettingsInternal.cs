using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Settings specific to the XCP on USB protocol.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonUSBSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonUSBSettingsInternal
    {
        /// <summary>
        /// Affects the CMD (Command) and STIM (Stimulus) communication.
        /// </summary>
        int CMD_STIMEndpointNumber { [Description("")] get; set; }

        /// <summary>
        /// Affects the RES (Response), ERR (Error), and DAQ (Data Acquisition) communication.
        /// </summary>
        int RES_ERR_DAQEndpointNumber { [Description("")] get; set; }

        /// <summary>
        /// Number of the selected alternate setting
        /// </summary>
        int AlternateSettingNumber { [Description("")] get; set; }

        /// <summary>
        /// Number of the selected interface
        /// </summary>
        int InterfaceNumber { [Description("")] get; set; }

        /// <summary>
        /// Number of the selected configuration
        /// </summary>
        int ConfigurationNumber { [Description("")] get; set; }
    }
}
