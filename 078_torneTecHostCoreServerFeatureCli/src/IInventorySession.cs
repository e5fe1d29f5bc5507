using System;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Inventory session that can be applied to devices.
    /// </summary>
    public interface IInventorySession : IDisposable
    {
        /// <summary>
        /// Reference to the device handle object.
        /// </summary>
        IBasicDeviceHandle DeviceHandle { get; }
    }
}
