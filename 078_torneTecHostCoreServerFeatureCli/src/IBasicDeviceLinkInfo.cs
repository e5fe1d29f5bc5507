namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// The IBasicDeviceLinkInfo interface contains device information for the creation of physical connection to the device.
    /// For example, it contains a serial number and an IP address.
    /// </summary>
    public interface IBasicDeviceLinkInfo
    {
        /// <summary>
        /// Name of the device type to connect to.
        /// </summary>
        string TypeName { get; }

    }
}
