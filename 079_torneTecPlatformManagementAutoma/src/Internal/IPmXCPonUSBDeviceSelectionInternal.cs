using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Selection of the USB device to be used for the XCP on USB communication
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonUSBDeviceSelection", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonUSBDeviceSelectionInternal
    {
        /// <summary>
        /// The USB Vendor Identifier (VID) of the selected device.
        /// </summary>
        int VendorIdentifier { [Description("")] get; set; }

        /// <summary>
        /// The USB Product Identifier (PID) of the selected device.
        /// </summary>
        int ProductIdentifier { [Description("")] get; set; }

        /// <summary>
        /// The interface string descriptor used to identify the USB interface
        /// for data communication.
        /// </summary>
        string InterfaceStringDescriptor { [Description("")] get; set; }
    }
}
