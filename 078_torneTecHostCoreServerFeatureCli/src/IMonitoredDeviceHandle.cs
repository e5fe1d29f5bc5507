namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// The IMonitoredDeviceHandle interface defines the methods to trigger required events.
    /// </summary>
    public interface IMonitoredDeviceHandle : IBasicDeviceHandle
    {
        /// <summary>
        /// It triggers an event that indicates that another device handle object can be created (for example, target reset, power cycle).
        /// </summary>
        void TriggerInvisibleEvent();

        /// <summary>
        /// It triggers an event that indicates to recreate a connection (for example, you can disable Ethernet). Can be monitored with methods OnSystemInvisible or OnSystemInaccessible.
        /// </summary>
        void TriggerInaccessibleEvent();

        /// <summary>
        /// It triggers an event that indicates reconnection has been successful (for example, you can enable Ethernet). Can be monitored with method OnSystemReconnected.
        /// </summary>
        void TriggerReconnectEvent();
    }
}
