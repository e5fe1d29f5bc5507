/*
 * Creates raw IntPtr device handles from a serial number plus an IPAddress or an IHostIOPort;
 * DeleteDeviceHandle takes such pointers back.
 */
using torneTec.HostCoreServer.FeatureClientWrapper;
using System;
using System.Net;

namespace torneTec.HostCoreServer.FeatureClientWrapper.LowLevelAccess
{
    public interface IHimHWCommunication
    {
        IntPtr CreateDeviceHandle(uint serialNumber, IPAddress ipAddress);

        IntPtr CreateDeviceHandle(uint serialNumber, IHostIOPort ioPort);

        void DeleteDeviceHandle(IntPtr dsHimDeviceHandlePtr);
    }
}
