/*
 * Lets scripts choose the USB device by vendor identifier, product identifier and interface string
 * descriptor. All three are read-write through a dispatch-only COM interface.
 */
namespace torneTec.PlatformManagement.Automation
{
    using Common.Types.InterfaceGenerator;
    using System.ComponentModel;

    using System.Runtime.InteropServices;

    using Internal;
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonUSBDeviceSelection
    {
        /// <summary>
        /// Both identifiers are typed as signed int, and no range check exists at this interface.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonUSBDeviceSelectionInternal))]
        int VendorIdentifier
        {
            [Description("")]
            get;
            set;
        }
        [MethodOrigin(typeof(IPmXCPonUSBDeviceSelectionInternal))]
        int ProductIdentifier
        {
            [Description("")]
            get;
            set;
        }
        /// <summary>
        /// InterfaceStringDescriptor is a free-form string, and how it is matched is up to the
        /// implementation.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonUSBDeviceSelectionInternal))]
        string InterfaceStringDescriptor
        {
            [Description("")]
            get;
            set;
        }
    }
}
