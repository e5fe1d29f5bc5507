namespace torneTec.HostCoreServer.FeatureClientWrapper.Constants
{
    /// <summary>
    /// The HW_CLIENT_HIM_DEVICE_PROTOCOL_TYPE enumerator has the following component:
    /// </summary>
    public enum HimDeviceProtocolType : uint
    {
        /// <summary>
        /// IP version 4.
        /// </summary>
        Ipv4 = 0
    }
}
