namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Information about a changed physical state.
    /// </summary>
    public interface IHardwareEventIndication
    {
        /// <summary>
        /// Additional data of the hardware a programmer has to know to create a connection to it.
        /// </summary>
        /// <remarks>This data is used when creating the underlying physical connection to a device.
        /// In case of a physical device base event (switch), this holds the device the event occurred on.
        /// </remarks>
        IBasicDeviceLinkInfo LinkInfo { get; }

        /// <summary>
        /// Type of the event.
        /// </summary>
        HardwareEventType EventType { get; }

        /// <summary>
        /// Reason for the state change. May be an enum value for standard events. For special events (for example, power cycle), it is a string.
        /// </summary>
        object Value { get; }
    }
}
