namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>A port of a module configuration, with its data model values keyed by path.</summary>
    public interface IModulePort : IPort
    {
        SignalPosition SignalPosition { get; }

        torneTec.HostCoreServer.SystemConfiguration.SignalDirection Direction { get; }
    }

    /// <summary>A port of a hardware object, with its data model values.</summary>
    public interface IPort
    {
        INode Properties { get; }
    }

    /// <summary>Inventory data read from the hardware (e.g. "Direction", "DiagInfoMask"), by key.</summary>
    public interface IInventoryInfo
    {
        object GetInventoryData(string key);
    }

    /// <summary>A channel of a module configuration, with its data model values keyed by path.</summary>
    public interface IModuleChannel
    {
        string Name { get; }

        uint ChannelNo { get; }

        /// <summary>The slot of the channel, counted from the module's first slot (0).</summary>
        uint RelativeSlot { get; }

        INode ConfigData { get; }

        System.Collections.Generic.ICollection<IModulePort> ModulePorts { get; }
    }
}
