namespace torneTec.HostCoreServer.HWSystem.Configuration.Interfaces
{
    /// <summary>The hardware component of a system configuration, as the application frame asks it for its topology.</summary>
    public interface IHardwareComponent
    {
        /// <summary>The hardware topology; null while none is loaded.</summary>
        ITopology Topology { get; }
    }

    /// <summary>A hardware topology as the application frame reads it.</summary>
    public interface ITopology
    {
        /// <summary>The processor board type of the topology, e.g. "DS2510".</summary>
        string ProcessorType { get; }
    }
}
