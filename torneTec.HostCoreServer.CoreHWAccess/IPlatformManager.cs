using System;
using System.Collections;
using System.Collections.Generic;

namespace torneTec.HostCoreServer
{
    /// <summary>The hardware periphery manager: the devices found so far, and news of new ones.</summary>
    public interface IPlatformManager
    {
        ICollection<IDeviceHandle> DeviceList { get; }

        event EventHandler OnNewDevice;

        IList GenerateDeviceList();

        /// <summary>The handle of the device with that system serial number, or null.</summary>
        IDeviceHandle RequestDeviceHandle(string systemSerialNumber);
    }
}
