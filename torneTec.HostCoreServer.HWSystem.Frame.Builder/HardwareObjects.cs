/*
 * Models the objects of a hardware topology that the frame's tasks fill. The HardwareObject base
 * keeps a name, a module position, a data node and an inventory dictionary, and it asks its
 * Topology for its children, modules and connectors on each read. Rack, Board, HWModule,
 * ConnectorObject and IONode specialise that base. HWModule turns its inventory channel maps into
 * signals in its constructor and then builds its configuration and channels from them.
 * ConnectorObject and IONode serve as their own creator interfaces, and IONode, IOComponent and
 * IOChannel form a component, channel, signal chain. Every GetSignal override hands its signals to
 * the shared Find.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Frame.Builder
{
    using ModulePosition = torneTec.HostCoreServer.HWSystem.ModulePosition;
    using ITopology = torneTec.HostCoreServer.HWSystem.ITopology;
    using IHardwareObject = torneTec.HostCoreServer.HWSystem.IHardwareObject;
    using IHWModule = torneTec.HostCoreServer.HWSystem.IHWModule;
    using IConnector = torneTec.HostCoreServer.HWSystem.IConnector;

    /// <summary>A hardware object of a topology: its name, position, data node and the inventory values
    /// the builder handed over; its place in the tree follows from its position.</summary>
    public class HardwareObject : IHardwareObject, IInventoryInfo, IFrameHardwareObject
    {
        /// <summary>
        /// The constructor puts an empty dictionary here when it gets none, so Add and
        /// GetInventoryData never meet null.
        /// </summary>
        private readonly IDictionary<string, object> parameters;

        public HardwareObject(string name, ModulePosition position, INode data, IDictionary<string, object> parameters, Topology topology, string type)
        {
            this.Name = name;
            this.ModulePosition = position;
            this.Data = data;
            this.parameters = parameters ?? new Dictionary<string, object>();
            // Without a given topology the object uses itself as its topology if it is a Topology
            // (the root). Any other object needs one, because DiagnoseHelper, SubTreeItems and the
            // Board lists dereference it.
            this.Topology = topology ?? this as Topology;
            this.TreeItemType = type;
        }

        public string Name { get; private set; }

        public ModulePosition ModulePosition { get; private set; }

        public INode Data { get; private set; }

        public uint DSNumber { get { return ModulePosition.DSNumber; } }

        public ITopology HWTopology { get { return Topology; } }

        internal Topology Topology { get; private set; }

        /// <summary>
        /// Set to true by SetOldFirmware; the public setter also lets callers clear it.
        /// </summary>
        public bool UpdateRequired { get; set; }

        INode IFrameHardwareObject.Properties { get { return Data; } }

        public void SetOldFirmware() { UpdateRequired = true; }

        public IVersionCompare VersionPlugin { get; set; }

        public ITreeItem Parent { get; internal set; }

        /// <summary>The diagnosis of this object, from the diagnosis handler of its topology.</summary>
        public IDiagnosisHelper DiagnoseHelper { get { return Topology.DiagnosisHandler != null ? Topology.DiagnosisHandler.GetModuleHandler(this) : null; } }

        /// <summary>
        /// Children are not stored on the object; the topology works them out on each read.
        /// </summary>
        public ICollection SubTreeItems { get { return Topology.ChildrenOf(this); } }

        /// <summary>
        /// Yields the underlying consistent node only when Data is a data-model node, as a DataNode
        /// is; otherwise null.
        /// </summary>
        public IConsistentNode Properties { get { DataStorage.IDataModelNode node = Data as DataStorage.IDataModelNode; return node != null ? node.ConsistentNode : null; } }

        /// <summary>
        /// A plain object has no blocks, and each read returns a new empty list.
        /// </summary>
        public virtual IList ExistingBlocks { get { return new ArrayList(); } }

        public string TreeItemType { get; private set; }

        public ComponentType Component { get { return ComponentType.HardwareTopology; } }

        public ItemState State { get { return ItemState.Persistent; } }

        public virtual bool IsBlockCreatable() { return false; }

        /// <summary>Sets an inventory value of the object (also in its data node).</summary>
        public void Add(string name, object value)
        {
            // The inventory entry is written first. The data node is updated only when Data is a
            // DataNode, which sets an existing value of that name instead of adding a second one.
            parameters[name] = value;
            DataNode node = Data as DataNode;
            if (node != null) { node.AddOrUpdateValue(name, value); }
        }

        public virtual ISignal GetSignal(SignalPosition position) { return null; }

        /// <summary>The signal with the slot, pin number and port type of the position; null if none.</summary>
        protected static ISignal Find(IEnumerable<Signal> signals, SignalPosition position)
        {
            foreach (Signal signal in signals)
            {
                SignalPosition p = signal.SignalPosition;
                // A null position never matches, so the result is null. With duplicates the first
                // signal in the sequence wins. A position (slot 1, pin 3, "Digital") matches only
                // a signal with all three equal.
                if (position != null && p.Slot == position.Slot && p.SlotPinNumber == position.SlotPinNumber && p.PortType == position.PortType) { return signal; }
            }
            return null;
        }

        public object GetInventoryData(string key)
        {
            object value;
            // A missing key and a key stored with null both give null.
            return parameters.TryGetValue(key, out value) ? value : null;
        }

        public override string ToString() { return TreeItemType + " " + Name + " [" + ModulePosition.GetId() + "]"; }
    }

    public class Rack : HardwareObject, IRack
    {
        public Rack(string name, ModulePosition position, INode data, Topology topology)
            : base(name, position, data, null, topology, "Rack") { }
    }

    public class Board : HardwareObject, IBoard
    {
        public Board(string name, ModulePosition position, INode data, IDictionary<string, object> parameters, Topology topology)
            : base(name, position, data, parameters, topology, "Board")
        {
            // A board gets a configuration of its own at once; the public setter can replace it.
            ConfigElement = new ModuleConfiguration(this);
        }

        /// <summary>The configuration element of the board, as modules have one.</summary>
        public IHWObjectConfiguration ConfigElement { get; set; }

        public string BoardType { get { return Name; } }

        /// <summary>
        /// Asked of the topology on each read, like Connectors below.
        /// </summary>
        public ICollection<IHWModule> SCModules { get { return Topology.Of<IHWModule>(this); } }

        public ICollection<IConnector> Connectors { get { return Topology.Of<IConnector>(this); } }

        /// <summary>
        /// Null when the key is missing; a stored value of any other type makes the cast throw.
        /// </summary>
        public uint[][] DigitalRouting { get { return (uint[][])GetInventoryData("DigitalRouting"); } }

        public uint[][] AnalogRouting { get { return (uint[][])GetInventoryData("AnalogRouting"); } }
    }

    public class HWModule : HardwareObject, Frame.IHWModule
    {
        /// <summary>The configuration block of the module; its own until another is given.</summary>
        public IHWObjectConfiguration ConfigElement { get; set; }

        public IHWObjectConfiguration ExistingBlock { get { return ConfigElement; } }

        INode Frame.IHWModule.Properties { get { return Data; } }

        private readonly List<IHWChannel> channels = new List<IHWChannel>();
        private readonly List<Frame.IHWSignal> signals = new List<Frame.IHWSignal>();
        private readonly List<IConnectorPin> pins = new List<IConnectorPin>();

        /// <summary>
        /// The tree item type is the position's module type, or "HWModule" when that is null.
        /// </summary>
        public HWModule(string name, ModulePosition position, INode data, IDictionary<string, object> parameters, Topology topology)
            : base(name, position, data, parameters, topology, position.ModuleType ?? "HWModule")
        {
            // Signals must come from the maps before the configuration is built, since the
            // configuration takes its ports from the signals that exist at this point. Analog pins
            // are all taken, with no test.
            AddPins("AnaChnlMap", "Analog", null);
            // A digital pin counts when its bit is set in the input or output mask of its slot.
            // Masks 0b0101 and 0b0010 give 0b0111, so pins 0 to 2 get signals numbered 1 to 3 and
            // pin 3 gets none.
            AddPins("DigChnlMap", "Digital", (slot, pin, channel) => ((Mask("DigInMask", slot) | Mask("DigOutMask", slot)) & (1u << pin)) != 0);
            // an IO pin whose entry names no channel is not in use
            AddPins("IopChnlMap", "Connector", (slot, pin, channel) => channel != 0);
            ModuleConfiguration configuration = new ModuleConfiguration(this);
            configuration.AddPorts(signals.ConvertAll(s => (Signal)s));
            // Channels are copied once here; signals added later through AddSignal do not change
            // them.
            channels.AddRange(configuration.Channels.Cast<IHWChannel>());
            ConfigElement = configuration;
        }

        /// <summary>The module's block is its configuration element, when that is a block.</summary>
        public override IList ExistingBlocks { get { return ConfigElement is IBlock ? new ArrayList { ConfigElement } : new ArrayList(); } }

        /// <summary>
        /// True only when the configuration element is a block, matching ExistingBlocks.
        /// </summary>
        public override bool IsBlockCreatable() { return ConfigElement is IBlock; }

        /// <summary>Adds a signal for each pin of an inventory channel map (one map a slot of the module, one entry a
        /// pin, the entry the pin's channel, counted from 1), at the pin's slot counted from the module's first (its pin
        /// position counts it on the board) and 1-based number; a test of slot, pin and channel, where given, selects
        /// the pins in use.</summary>
        private void AddPins(string map, string portType, Func<int, int, uint, bool> used)
        {
            // A missing map, or a value that is not a uint[][], gives no slots and so no signals.
            uint[][] slots = GetInventoryData(map) as uint[][] ?? new uint[0][];
            for (int slot = 0; slot < slots.Length; slot++)
            {
                // A null slot row is skipped, and the loop goes on with the next slot.
                for (int pin = 0; slots[slot] != null && pin < slots[slot].Length; pin++)
                {
                    if (used == null || used(slot, pin, slots[slot][pin]))
                    {
                        // The slot index is kept 0-based and the pin becomes 1-based. An entry of
                        // 5 at slots[1][0] gives SignalPosition(1, 1, portType) with ChannelNo 5.
                        AddSignal(new SignalPosition((uint)slot, (uint)pin + 1, portType), new Dictionary<string, object> { { "ChannelNo", slots[slot][pin] } });
                    }
                }
            }
        }

        /// <summary>
        /// Gives 0 when the mask array is missing or too short for the slot, so only the other mask
        /// can mark that slot's pins as used. Convert.ToUInt32 accepts any convertible element
        /// type.
        /// </summary>
        internal uint Mask(string name, int slot)
        {
            Array masks = GetInventoryData(name) as Array;
            return masks != null && slot < masks.Length ? Convert.ToUInt32(masks.GetValue(slot)) : 0;
        }

        public IList<IHWChannel> Channels { get { return channels; } }

        public IList<Frame.IHWSignal> Signals { get { return signals; } }

        /// <summary>
        /// Each read builds a new list, so adding to it does not change the module's signals.
        /// </summary>
        IList<HWSystem.IHWSignal> IHWModule.Signals { get { return signals.ConvertAll(s => (HWSystem.IHWSignal)s); } }

        /// <summary>Adds a signal of the module at the position.</summary>
        public Signal AddSignal(SignalPosition position, IDictionary<string, object> values)
        {
            // The module is the signal's owner; the new signal is also returned so the caller can
            // use it directly.
            Signal signal = new Signal(this, position, values);
            signals.Add(signal);
            return signal;
        }

        public override ISignal GetSignal(SignalPosition position) { return Find(signals.ConvertAll(s => (Signal)s), position); }

        public int ConnPinCount { get { return pins.Count; } }

        public IList<IConnectorPin> Pins { get { return pins; } }

        public IHWModulePlugin Plugin { get { return VersionPlugin as IHWModulePlugin; } }

        /// <summary>
        /// The first channel with that number, or null when none has it.
        /// </summary>
        public IHWChannel GetHWChannel(uint channelNo)
        {
            return channels.Find(c => c.ChannelNo == channelNo);
        }
    }

    public class ConnectorObject : HardwareObject, Frame.IConnector, Builder.IConnectorPinCreator
    {
        private readonly List<IConnectorPin> pins = new List<IConnectorPin>();

        /// <summary>
        /// The connector is its own pin creator, so pins added through it land in this connector's
        /// list.
        /// </summary>
        public IConnectorPinCreator GetConnectorPinCreator() { return this; }

        public void AddSignal(SignalPosition position, IDictionary<string, object> parameters) { pins.Add(new Signal(this, position, parameters)); }

        /// <summary>The pin of this connector (found by the position's slot) with the position's pin number and type.</summary>
        public ISignal GetSignal(IPinPosition position) { return GetSignal(new SignalPosition(0, position.PinNumber, position.Type)); }

        /// <summary>
        /// Searches this connector's pins with the shared matching by slot, pin number and port
        /// type.
        /// </summary>
        public override ISignal GetSignal(SignalPosition position) { return Find(pins.ConvertAll(p => (Signal)p), position); }

        public ConnectorObject(string name, ModulePosition position, INode data, Topology topology)
            : base(name, position, data, null, topology, "CON") { }

        public IList<IConnectorPin> Pins { get { return pins; } }

        /// <summary>
        /// Falls back to the enum's default when the entry is missing or holds another type.
        /// </summary>
        public ConnectorType ConnectorType { get { object type = GetInventoryData("ConnectorType"); return type is ConnectorType ? (ConnectorType)type : default(ConnectorType); } }
    }

    /// <summary>A computation node (MC): components of channels of signals, added by its plugin's init task.</summary>
    public class IONode : HardwareObject, IIONode, IIOComponentCreator
    {
        private readonly List<IOComponent> components = new List<IOComponent>();

        /// <summary>
        /// Takes the position's module type as tree item type as it is, even when null, without the
        /// fallback HWModule uses.
        /// </summary>
        public IONode(string name, ModulePosition position, INode data, Topology topology)
            : base(name, position, data, null, topology, position.ModuleType) { }

        INode IIONode.Properties { get { return Data; } }

        public IList<IOComponent> Components { get { return components; } }

        public IIOComponentCreator GetComponentCreator() { return this; }

        public IIOComponent AddComponent()
        {
            // The component keeps the node, so every channel and signal made below it belongs to
            // that node.
            IOComponent component = new IOComponent(this);
            components.Add(component);
            return component;
        }

        public override ISignal GetSignal(SignalPosition position)
        {
            // The search list is rebuilt on each call from all components and channels in their
            // order of adding, so the first match in that order is returned.
            List<Signal> signals = new List<Signal>();
            components.ForEach(c => c.Channels.ForEach(ch => signals.AddRange(ch.Signals)));
            return Find(signals, position);
        }
    }

    public class IOComponent : IIOComponent, IIOChannelCreator
    {
        private readonly IONode node;

        internal IOComponent(IONode node) { this.node = node; }

        public List<IOChannel> Channels { get; } = new List<IOChannel>();

        public IIOChannelCreator GetChannelCreator() { return this; }

        public IIOChannel AddChannel(uint channelNumber)
        {
            // The channel gets the node, not the component, so its signals name the node as their
            // owner.
            IOChannel channel = new IOChannel(node, channelNumber);
            Channels.Add(channel);
            return channel;
        }
    }

    public class IOChannel : IIOChannel, IIOSignalCreator
    {
        private readonly IONode node;

        internal IOChannel(IONode node, uint number) { this.node = node; this.Number = number; }

        public uint Number { get; private set; }

        public List<Signal> Signals { get; } = new List<Signal>();

        public IIOSignalCreator GetSignalCreator() { return this; }

        /// <summary>
        /// The signal's owner is the IONode, although it is kept in this channel's list.
        /// </summary>
        public void AddSignal(SignalPosition position, IDictionary<string, object> parameters) { Signals.Add(new Signal(node, position, parameters)); }
    }
}
