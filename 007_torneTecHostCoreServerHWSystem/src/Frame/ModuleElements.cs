namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>Where a signal sits on a module: its slot and its pin number on that slot.</summary>
    public class SignalPosition
    {
        public SignalPosition(uint slot, uint slotPinNumber)
        {
            this.Slot = slot;
            this.SlotPinNumber = slotPinNumber;
        }

        public uint Slot { get; private set; }

        public SignalPosition(uint slot, uint slotPinNumber, string portType)
            : this(slot, slotPinNumber)
        {
            this.PortType = portType;
        }

        public uint SlotPinNumber { get; private set; }

        /// <summary>The name of the port type, e.g. "Connector", "Analog", "Digital".</summary>
        public string PortType { get; private set; }
    }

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
