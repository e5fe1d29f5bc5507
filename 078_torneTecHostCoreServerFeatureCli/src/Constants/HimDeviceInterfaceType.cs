namespace torneTec.HostCoreServer.FeatureClientWrapper.Constants
{
    /// <summary>
    /// The HW_CLIENT_HIM_DEVICE_INTERFACE_TYPE enumerator has the following components:
    /// </summary>
    public enum HimDeviceInterfaceType : uint
    {
        /// <summary>
        /// Unknown physical device type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The device has an Ethernet interface.
        /// </summary>
        Ethernet = 1,

        /// <summary>
        /// The device has a USB interface.
        /// </summary>
        Usb = 2

    }
}
