using System;
using System.Collections;
using System.Collections.Generic;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Frame.Builder
{
    using ModulePosition = torneTec.HostCoreServer.HWSystem.ModulePosition;
    using ITopology = torneTec.HostCoreServer.HWSystem.ITopology;
    using IHardwareObject = torneTec.HostCoreServer.HWSystem.IHardwareObject;
    using IHWModule = torneTec.HostCoreServer.HWSystem.IHWModule;

    /// <summary>A hardware object of a topology: its name, position, data node and the inventory values
    /// the builder handed over; its place in the tree follows from its position.</summary>
    public class HardwareObject : IHardwareObject, IInventoryInfo
    {
        private readonly IDictionary<string, object> parameters;

        public HardwareObject(string name, ModulePosition position, INode data, IDictionary<string, object> parameters, Topology topology, string type)
        {
            this.Name = name;
            this.ModulePosition = position;
            this.Data = data;
            this.parameters = parameters ?? new Dictionary<string, object>();
            this.Topology = topology ?? this as Topology;
            this.TreeItemType = type;
        }

        public string Name { get; private set; }

        public ModulePosition ModulePosition { get; private set; }

        public INode Data { get; private set; }

        public uint DSNumber { get { return ModulePosition.DSNumber; } }

        public ITopology HWTopology { get { return Topology; } }

        internal Topology Topology { get; private set; }

        public bool UpdateRequired { get; set; }

        public IVersionCompare VersionPlugin { get; set; }

        public ITreeItem Parent { get; internal set; }

        /// <summary>The diagnosis of this object, from the diagnosis handler of its topology.</summary>
        public IDiagnosisHelper DiagnoseHelper { get { return Topology.DiagnosisHandler != null ? Topology.DiagnosisHandler.GetModuleHandler(this) : null; } }

        public ICollection SubTreeItems { get { return Topology.ChildrenOf(this); } }

        public IConsistentNode Properties { get { return null; } }

        public IList ExistingBlocks { get { return new ArrayList(); } }

        public string TreeItemType { get; private set; }

        public ComponentType Component { get { return ComponentType.HardwareTopology; } }

        public ItemState State { get { return ItemState.Persistent; } }

        public bool IsBlockCreatable() { return false; }

        public object GetInventoryData(string key)
        {
            object value;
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
            : base(name, position, data, parameters, topology, "Board") { }

        public string BoardType { get { return Name; } }

        public ICollection<IHWModule> SCModules { get { return Topology.Of<IHWModule>(this); } }

        public ICollection<IConnector> Connectors { get { return Topology.Of<IConnector>(this); } }

        public uint[][] DigitalRouting { get { return (uint[][])GetInventoryData("DigitalRouting"); } }

        public uint[][] AnalogRouting { get { return (uint[][])GetInventoryData("AnalogRouting"); } }
    }

    public class HWModule : HardwareObject, Frame.IHWModule
    {
        /// <summary>The configuration block of the module; null until one is given.</summary>
        public IHWObjectConfiguration ConfigElement { get; set; }

        public IHWObjectConfiguration ExistingBlock { get { return ConfigElement; } }

        INode Frame.IHWModule.Properties { get { return Data; } }

        private readonly List<IHWChannel> channels = new List<IHWChannel>();
        private readonly List<IHWSignal> signals = new List<IHWSignal>();
        private readonly List<IConnectorPin> pins = new List<IConnectorPin>();

        public HWModule(string name, ModulePosition position, INode data, IDictionary<string, object> parameters, Topology topology)
            : base(name, position, data, parameters, topology, position.ModuleType ?? "HWModule") { }

        public IList<IHWChannel> Channels { get { return channels; } }

        public IList<IHWSignal> Signals { get { return signals; } }

        public int ConnPinCount { get { return pins.Count; } }

        public IList<IConnectorPin> Pins { get { return pins; } }

        public IHWModulePlugin Plugin { get { return VersionPlugin as IHWModulePlugin; } }

        public IHWChannel GetHWChannel(uint channelNo)
        {
            return channelNo < channels.Count ? channels[(int)channelNo] : null;
        }
    }

    public class Connector : HardwareObject, IConnector
    {
        private readonly List<IConnectorPin> pins = new List<IConnectorPin>();

        public Connector(string name, ModulePosition position, INode data, Topology topology)
            : base(name, position, data, null, topology, "CON") { }

        public IList<IConnectorPin> Pins { get { return pins; } }

        public ConnectorType ConnectorType { get; set; }
    }
}
