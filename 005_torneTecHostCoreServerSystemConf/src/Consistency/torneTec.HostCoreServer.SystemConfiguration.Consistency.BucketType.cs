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
        SignalPorts
    }
}
