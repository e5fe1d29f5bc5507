namespace torneTec.HostCoreServer.SystemConfiguration.Consistency
{
    /// <summary>
    /// The four kinds of node set that are walked when checking a signal chain.
    /// </summary>
    public enum BucketType
    {
        ConnectorPins,
        DevicePins,
        DevicePorts,
        SignalPorts,
        IODevicePort = DevicePorts,
        IOFunctionPort = SignalPorts,
        // The link manager's: the function ports and the device ports joined through the external wiring.
        Inner = SignalPorts,
        Outer = DevicePorts,

        // Further node sets the system configuration's inspector and link rules ask for.
        Model,
        Hardware,
        Functions,
        IntraModels,
        DeviceMapping,
        TopologyPci,
        TopologyLink,
        TraceController,
        Processor
    }
}
