using System;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Provides event arguments for a detected HIM device.
    /// </summary>
    public class HimDeviceDetectedEventArgs : EventArgs
    {
        /// <summary>
        /// The given info is stored as a reference, not copied.
        /// </summary>
        private HimDeviceInfo deviveInfo;

        /// <summary>
        /// Constructor for creating this object using the given device information.
        /// </summary>
        /// <param name="deviceInfo">The devide information</param>
        public HimDeviceDetectedEventArgs(HimDeviceInfo deviceInfo)
        {
            this.deviveInfo = deviceInfo;
        }

        /// <summary>
        /// Gets the device information
        /// </summary>
        public HimDeviceInfo DeviceInfo
        {
            get
            {
                return this.deviveInfo;
            }
        }
    }
}
