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

        // Further node sets the system configuration's inspector and link rules ask for.
        Inner,
        Outer,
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
