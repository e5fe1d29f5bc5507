namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>Gives the topology a hardware object of the frame belongs to.</summary>
    [System.CLSCompliant(false)]
    public interface ITopologyGetter
    {
        HWSystem.ITopology HWTopology { get; }
    }

    /// <summary>
    /// A module as the frame holds it: the HW system's module with its configuration element (the
    /// block that exists for it) and its properties as frame data nodes.
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IHWModule : HWSystem.IHWModule, ITopologyGetter
    {
        IHWObjectConfiguration ConfigElement { get; }

        /// <summary>The configuration block that exists for the module; null when there is none.</summary>
        IHWObjectConfiguration ExistingBlock { get; }

        new INode Properties { get; }

        new System.Collections.Generic.IList<IHWSignal> Signals { get; }
    }
}
