namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>
    /// A description of hardware memory to read or write (for example the memory blocks of a module).
    /// </summary>
    public interface IHardwareDescription
    {
    }

    /// <summary>
    /// The configuration of a hardware object of the HW system.
    /// </summary>
    public interface IHWObjectConfiguration
    {
        string Name { get; }

        ModulePosition ModulePosition { get; }

        INode ConfigData { get; }

        INode Properties { get; }
    }

    /// <summary>
    /// The configuration of a module of the HW system.
    /// </summary>
    public interface IModuleConfiguration : IHWObjectConfiguration
    {
        System.Collections.Generic.IList<IModuleChannel> Channels { get; }

        System.Collections.Generic.ICollection<IModulePort> AllModulePorts { get; }

        System.Collections.Generic.ICollection<IModulePort> ModulePorts { get; }
    }

    /// <summary>
    /// Reads and writes the memory of hardware objects.
    /// </summary>
    public interface IHardwareAccess
    {
        void ReadFromHardware(IHWObjectConfiguration b, IHardwareDescription memory);

        void ReadFromHardware(IHardwareObject position, IHardwareDescription memory);

        void WriteToHardware(IHWObjectConfiguration b, IHardwareDescription memory);

        void WriteToHardware(IHardwareObject position, IHardwareDescription memory);
    }
}
