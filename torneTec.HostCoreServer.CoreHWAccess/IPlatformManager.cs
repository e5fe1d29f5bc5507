using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer
{
    /// <summary>The hardware periphery manager: the devices found so far, and news of new ones.</summary>
    public interface IPlatformManager
    {
        ICollection<IDeviceHandle> DeviceList { get; }

        event EventHandler OnNewDevice;
    }
}
