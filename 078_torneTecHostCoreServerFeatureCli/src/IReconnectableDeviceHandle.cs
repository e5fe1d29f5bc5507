using System;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// The IReconnectableDeviceHandle interface class indicates the host, if a device has a reconnectable physical connection (for example, by USB reset or power cycle).
    /// </summary>
    public interface IReconnectableDeviceHandle
    {
        /// <summary>
        /// Raised, if the connection has been was re-established (for example, after power cycle).
        /// </summary>
        event EventHandler OnSystemReconnected;
    }
}
