using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer.HWSystem.DataStorage;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.TopologyEditing;

namespace torneTec.HostCoreServer.HWSystem.Frame.Builder
{
    using IModuleBlock = torneTec.HostCoreServer.HWSystem.IModuleBlock;
    using IGeneralConfigBlock = torneTec.HostCoreServer.HWSystem.IGeneralConfigBlock;
    using IConnectorPort = torneTec.HostCoreServer.HWSystem.IConnectorPort;
    using IConnectorPin = torneTec.HostCoreServer.HWSystem.IConnectorPin;
    using IHWChannel = torneTec.HostCoreServer.HWSystem.IHWChannel;
    using IHardwareObject = torneTec.HostCoreServer.HWSystem.IHardwareObject;
    using ConfigurationPort = torneTec.HostCoreServer.SystemConfiguration.IPort;

    /// <summary>The module block of the hardware component: a module's configuration element, with one channel (a sub
    /// block) per inventory channel whose inner ports are the module's pins of that channel; the channels' connector
    /// pins are the block's outer ports, as the system configuration reads a block's ports (outer ports of the main
    /// block, inner ports of the block and its sub blocks). It is a tree item of its own, under its module, and the
    /// element the hardware component's topology builder puts into the configuration.</summary>
    public partial class ModuleConfiguration : IModuleBlock, ITopologyElement
    {
        /// <summary>Gives each channel a port for each pin that the inventory's channel map puts into it (the map names
        /// the channel by its number, from 1). A connector-type pin without a name is named by its number ("IO001").</summary>
        internal void AddPorts(IEnumerable<Signal> pins)
        {
            foreach (ModuleChannel channel in Channels)
            {
                channel.Block = this;
            }
            foreach (Signal pin in pins)
            {
                ModuleChannel channel = Channels.Cast<ModuleChannel>().FirstOrDefault(c => c.ChannelNo == pin.ChannelNo);
                if (channel == null) { continue; }
                if (pin.Type == PortType.Connector && pin.Name == null) { pin.Update("Name", "IO" + pin.SignalPosition.SlotPinNumber.ToString("D3")); }
                ModulePort port = new ModulePort(channel, pin, "Port " + (channel.ModulePorts.Count + 1));
                channel.ModulePorts.Add(port);
                AllModulePorts.Add(port);
            }
        }

        /// <summary>The ports among the frame's ports that are (or are not) connector ports.</summary>
        internal static List<T> Ports<T>(IEnumerable<IModulePort> ports, bool connector)
        {
            return ports.Where(p => (p.SignalPosition.PortType == "Connector") == connector).OfType<T>().ToList();
        }

        public string Id { get { return module.ModulePosition.GetId(); } }

        public BlockType BlockType { get { return BlockType.ModuleBlock; } }

        public BlockState BlockState { get { return BlockState.Ok; } }

        public ComponentType Component { get { return ComponentType.HardwareTopology; } }

        /// <summary>The module the block was created for.</summary>
        public ITreeItem TreeItem { get { return module; } }

        public ITreeItem Parent { get { return module; } }

        public ICollection SubBlocks { get { return (ICollection)Channels; } }

        public ICollection SubTreeItems { get { return (ICollection)Channels; } }

        public ICollection InnerPorts { get { return Ports<HWSystem.IModulePort>(ModulePorts, false); } }

        public ICollection OuterPorts { get { return Ports<IConnectorPort>(AllModulePorts, true); } }

        IList<HWSystem.IModulePort> IModuleBlock.ModulePorts { get { return Ports<HWSystem.IModulePort>(ModulePorts, false); } }

        IList<HWSystem.IModulePort> IModuleBlock.AllModulePorts { get { return Ports<HWSystem.IModulePort>(AllModulePorts, false); } }

        public IList<IConnectorPort> ConnectorPorts { get { return Ports<IConnectorPort>(ModulePorts, true); } }

        IList<HWSystem.IModuleChannel> IModuleBlock.Channels { get { return Channels.OfType<HWSystem.IModuleChannel>().ToList(); } }

        IConsistentNode ISubBlock.ConfigData { get { return ((IDataModelNode)ConfigData).ConsistentNode; } }

        IConsistentNode ITreeItem.Properties { get { return module.Properties; } }

        HWSystem.ModulePosition IGeneralConfigBlock.ModulePosition { get { return module.ModulePosition; } }

        public bool Visible { get { return true; } }

        public ISubBlock ParentBlock { get { return null; } }

        public bool IsDeletable { get { return true; } }

        public bool IsBlockCreatable() { return true; }

        public IList ExistingBlocks { get { return new ArrayList { this }; } }

        public string TreeItemType { get { return module.TreeItemType; } }

        public ItemState State { get { return ItemState.Persistent; } }

        [Obsolete("Use TreeItemType or ModulePosition.ModuleType instead")]
        public string ModuleType { get { return module.ModulePosition.ModuleType; } }

        /// <summary>The module's channel maps, masks and channel counts from the inventory.</summary>
        public HWModuleInitParameter ModuleInformation
        {
            get
            {
                return new HWModuleInitParameter(module.GetInventoryData("AnaChnlMap") as uint[][], module.GetInventoryData("DigChnlMap") as uint[][], module.GetInventoryData("IopChnlMap") as uint[][],
                    Ints("DigInMask"), Ints("DigOutMask"), Ints("ChnlCnt"), Convert.ToInt32(module.GetInventoryData("GenericFlags")), Convert.ToInt32(module.GetInventoryData("DiagInfoMask")));
            }
        }

        private int[] Ints(string key)
        {
            Array values = module.GetInventoryData(key) as Array;
            return values == null ? null : values.Cast<object>().Select(v => Convert.ToInt32(v)).ToArray();
        }

        public HWSystem.IHWModule FindSCModule() { return module as HWSystem.IHWModule; }

        public IHardwareObject FindHardwareObject() { return module; }

        /// <summary>Runs the module's "Read.Configuration" tasks: its configuration is read from its memory.</summary>
        public void ReadConfiguration() { module.Topology.RunTasks(module, "Read.Configuration"); }

        /// <summary>Runs the module's "Write.Configuration" tasks: its configuration is written to its memory.</summary>
        public void WriteConfiguration() { module.Topology.RunTasks(module, "Write.Configuration"); }

        /// <summary>Module blocks are of the class of their module's type, e.g. "DS1626".</summary>
        public ITopologyClass GetTopologyClass() { return new HardwareClass("DS" + module.DSNumber); }

        public override string ToString() { return Name; }
    }

    /// <summary>The class of a hardware element, by name.</summary>
    public class HardwareClass : ITopologyClass
    {
        public HardwareClass(string name) { Name = name; }

        public string Name { get; private set; }

        public override string ToString() { return Name; }
    }

    /// <summary>A channel of a module block: a sub block whose ports are the module's pins of the channel (its connector
    /// ports are outer ports of the module block), the channel of the hardware module and the channel the desk's
    /// channel views list.</summary>
    public partial class ModuleChannel : HWSystem.IModuleChannel, IChannel, IHWChannel
    {
        public ModuleConfiguration Block { get; internal set; }

        public string Id { get { return Block.Id + "/Channel " + ChannelNo; } }

        public string Address { get { return "Slot " + (Block.ModulePosition.Slot + RelativeSlot) + " Ch" + ChannelNo; } }

        /// <summary>Whether the channel is part of the system configuration; the hardware component marks it.</summary>
        public bool IsUsed { get; set; }

        public ICollection SubBlocks { get { return null; } }

        public ICollection InnerPorts { get { return ModuleConfiguration.Ports<HWSystem.IModulePort>(ModulePorts, false); } }

        public ICollection OuterPorts { get { return new ArrayList(); } }

        IList<HWSystem.IModulePort> HWSystem.IModuleChannel.ModulePorts { get { return ModuleConfiguration.Ports<HWSystem.IModulePort>(ModulePorts, false); } }

        public IList<IConnectorPort> ConnectorPorts { get { return ModuleConfiguration.Ports<IConnectorPort>(ModulePorts, true); } }

        IConsistentNode ISubBlock.ConfigData { get { return ((IDataModelNode)ConfigData).ConsistentNode; } }

        public IConsistentNode Properties { get { return ((IDataModelNode)ConfigData).ConsistentNode; } }

        public bool Visible { get { return true; } }

        public ISubBlock ParentBlock { get { return Block; } }

        public bool IsDeletable { get { return false; } }

        ICollection<IPin> IChannel.Pins { get { return ModulePorts.OfType<IPin>().ToList(); } }

        public ICollection<string> PinRoles { get { return new[] { torneTec.HostCoreServer.SystemConfiguration.PinRoles.Signal }; } }

        public ICollection<IPin> GetPins(string role) { return PinRoles.Contains(role) ? ((IChannel)this).Pins : new IPin[0]; }

        public ICollection<string> GetPinRoles(IPin pin) { return ((IChannel)this).Pins.Contains(pin) ? PinRoles : new string[0]; }

        public ICollection<HWSystem.IHWSignal> Signals { get { return ModulePorts.OfType<ModulePort>().Select(p => (HWSystem.IHWSignal)p.Signal).ToList(); } }

        ICollection<IConnectorPin> IHWChannel.Pins { get { return ConnectorPorts.Select(p => p.GetConnectorPin()).ToList(); } }

        HWSystem.IHWModule IHWChannel.Parent { get { return Block.FindSCModule(); } }

        ITreeItem ITreeItem.Parent { get { return Block; } }

        public bool IsBlockCreatable() { return false; }

        public ICollection SubTreeItems { get { return new ArrayList(); } }

        public IList ExistingBlocks { get { return new ArrayList(); } }

        public string TreeItemType { get { return "Channel"; } }

        public ComponentType Component { get { return ComponentType.HardwareTopology; } }

        public ItemState State { get { return ItemState.Persistent; } }

        public override string ToString() { return Name; }
    }

    /// <summary>A port of a module block: a pin of the module, in the pin's channel. Connector-type pins are the block's
    /// outer (connector) ports, the others the channel's inner ports; the port is a pin of its channel too.</summary>
    public class ModulePort : IModulePort, HWSystem.IModulePort, IConnectorPort, IPin
    {
        private readonly ArrayList links = new ArrayList();
        private readonly ModuleChannel channel;

        /// <summary>The port's data node has the port's name within its channel ("Port k", counted in the order of the
        /// module's signals), by which the monitoring finds the port's signal.</summary>
        public ModulePort(ModuleChannel channel, Signal signal, string name)
        {
            this.channel = channel;
            this.Signal = signal;
            this.Properties = new DataNode(name);
        }

        public Signal Signal { get; private set; }

        /// <summary>The port's values (its name, description, type), filled by the module's init tasks.</summary>
        public INode Properties { get; private set; }

        IConsistentNode ConfigurationPort.Properties { get { return ((IDataModelNode)Properties).ConsistentNode; } }

        public string Name { get { IValue name = Properties.GetValue("Name"); return name != null ? Convert.ToString(name.Value) : Properties.Name; } }

        public SignalPosition SignalPosition { get { return Signal.SignalPosition; } }

        /// <summary>The pin's slot, counted from the module's first slot, its number and type.</summary>
        public HWSystem.SignalPosition Position
        {
            get { return new HWSystem.SignalPosition(Signal.SignalPosition.Slot, Signal.SignalPosition.SlotPinNumber, Signal.Type); }
        }

        HWSystem.SignalPosition HWSystem.IModulePort.SignalPosition { get { return Position; } }

        /// <summary>Digital pins are inputs where the inventory's input mask marks them, else outputs; analog pins are
        /// inputs, connector pins both.</summary>
        public SignalDirection Direction
        {
            get
            {
                switch (Signal.Type)
                {
                    case PortType.Digital:
                        return (((HWModule)Signal.Owner).Mask("DigInMask", (int)Position.Slot) & (1u << (int)(Position.SlotPinNumber - 1))) != 0 ? SignalDirection.In : SignalDirection.Out;
                    case PortType.Analog:
                        return SignalDirection.In;
                    default:
                        return SignalDirection.InOut;
                }
            }
        }

        public PortDirection ViewDirection
        {
            get { return Direction == SignalDirection.In ? PortDirection.In : Direction == SignalDirection.Out ? PortDirection.Out : PortDirection.InOut; }
        }

        public ICollection Links { get { return links; } }

        public string OwnType { get { return Signal.SignalPosition.PortType; } }

        public int Width { get { return 1; } }

        public bool MultipleLinksAllowed { get { return false; } }

        public PortState PortState { get { return PortState.Ok; } }

        public bool Enabled { get { return true; } }

        public ISubBlock Parent { get { return channel; } }

        public IBlock MainBlock { get { return channel.Block; } }

        public bool IsInnerPort { get { return Signal.Type != PortType.Connector; } }

        public bool IsDeletable { get { return false; } }

        public void AddLink(ILink link) { links.Add(link); }

        public void LinkCreated(ILink link) { }

        public void RemoveLink(ILink link) { links.Remove(link); }

        public string GetId() { return channel.Block.Id + "/" + Position.GetId(); }

        public string Id { get { return GetId(); } }

        public int LocalNumber { get { return (int)Signal.SignalPosition.SlotPinNumber; } }

        public HWSystem.IHWSignal[] GetHWSignals() { return new HWSystem.IHWSignal[] { Signal }; }

        /// <summary>The connector pin the module's pin is routed to; the module's own pin when none is.</summary>
        public IConnectorPin GetConnectorPin() { return Signal.RearConnectorPin ?? Signal; }

        public override string ToString() { return Name; }
    }
}
