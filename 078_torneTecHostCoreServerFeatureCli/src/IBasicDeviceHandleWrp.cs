namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// The IBasicDeviceHandleWrp interface class needs to be implemented by every device interface wrapper type (for example, HIM en-sure, HIM en-in-use).
    /// </summary>
    public interface IBasicDeviceHandleWrp
    {
        /// <summary>
        ///  The IBasicDeviceHandle of the native API. With this information the device is uniquely identified. 
        ///  It is a device ID and holds a reference to the device handle of the native API.
        /// </summary>
        IBasicDeviceHandle BasicDeviceHandle { get; }
    }
}
