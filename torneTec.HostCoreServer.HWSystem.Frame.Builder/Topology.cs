using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem.DataStorage;
using torneTec.HostCoreServer.HWSystem.Log;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Frame.Builder
{
    using ModulePosition = torneTec.HostCoreServer.HWSystem.ModulePosition;
    using ITopology = torneTec.HostCoreServer.HWSystem.ITopology;
    using IHardwareObject = torneTec.HostCoreServer.HWSystem.IHardwareObject;
    using IHWModule = torneTec.HostCoreServer.HWSystem.IHWModule;
    using IConnector = torneTec.HostCoreServer.HWSystem.IConnector;
    using IHWSignal = torneTec.HostCoreServer.HWSystem.IHWSignal;
    using IPinPosition = torneTec.HostCoreServer.HWSystem.Plugin.IPinPosition;

    /// <summary>The topology of one device: it holds every hardware object the builder created and finds them by position.</summary>
    public class Topology : HardwareObject, ITopology
    {
        private readonly List<HardwareObject> elements = new List<HardwareObject>();
        private readonly Dictionary<HardwareObject, ICollection<ITask>> tasks = new Dictionary<HardwareObject, ICollection<ITask>>();
        private readonly ILogger logger = LoggerFactory.GetLogger(typeof(Topology));
        private readonly DataEventBroker dataEventBroker = new DataEventBroker();
        private IDevicePlugin devicePlugin;

        public Topology(string name, ModulePosition position, INode data)
            : base(name, position, data, null, null, "System")
        {
        }

        public string DeviceName { get { return Name; } }

        /// <summary>The inventory the topology was built from (063's InventoryReader); the hardware component writes it
        /// with its configuration and builds the same topology from it again, offline.</summary>
        public uint[] Inventory { get; set; }

        /// <summary>Hands out the diagnosis helpers of the objects of this topology; null when none is set.</summary>
        public IDiagnosisHandler DiagnosisHandler { get; set; }

        public object HardwareAccess { get; set; }

        public DataEventBroker DataEventBroker { get { return dataEventBroker; } }

        public IHWSystem HWShadowSystem { get { return null; } }

        public bool Online { get { return HardwareAccess != null; } }

        public ICollection<IComputationNode> MCModules { get { return Of<IComputationNode>(null); } }

        public ICollection<IHWModule> SCModules { get { return Of<IHWModule>(null); } }

        public ICollection<IConnector> Connectors { get { return Of<IConnector>(null); } }

        internal void Add(HardwareObject element) { elements.Add(element); }

        /// <summary>Hangs every object under the object whose position holds it: racks under the topology,
        /// boards under their rack, modules and connectors under their board; then each object gets the task list
        /// of the system's plugin loader and its "Init" tasks run, modules' before those of the boards and racks
        /// that join them (routing), with the reading of the mounting where its list has it (before the
        /// configuration, whose ranges come from the mounting).</summary>
        public void InitializeStructure()
        {
            IPluginLoader loader = AssemblyLoader.CreateObjectHavingAttribute<IPluginLoader>(new PluginLoaderAttribute { System = DeviceName });
            foreach (HardwareObject element in elements.OrderBy(e => e is Rack ? 2 : e is Board ? 1 : 0))
            {
                ModulePosition p = element.ModulePosition;
                element.Parent = element is Rack ? (ITreeItem)this
                    : element is Board ? (ITreeItem)elements.Find(e => e is Rack && e.ModulePosition.Rack == p.Rack) ?? this
                    : (ITreeItem)GetBoard(p) ?? this;
                tasks[element] = loader != null ? loader.GetPlugin((RapidProPosition)p) : new List<ITask>();
            }
            RunTasks("Init", "Read.Mounting");
        }

        /// <summary>Runs the tasks of the names (and below them) of every object, in the order of its task list, with
        /// the object, its properties, its configuration element and the hardware access of the topology as
        /// parameters, and as "Monitoring" the working view of its configuration's signal monitoring (else of its
        /// configuration), "Channel" 0; the tasks that take a monitoring node run again for each channel's signal
        /// monitoring, with the channel's number. Returns the number run. An object whose task fails is reported in the log, and the
        /// others still run.</summary>
        public int RunTasks(params string[] names)
        {
            return RunTasks((HardwareObject)null, names);
        }

        /// <summary>Runs the tasks of the names of one object (null: of every object).</summary>
        internal int RunTasks(HardwareObject only, params string[] names)
        {
            int executed = 0;
            foreach (KeyValuePair<HardwareObject, ICollection<ITask>> entry in tasks.Where(t => only == null || t.Key == only))
            {
                IHWObjectConfiguration configuration = entry.Key is HWModule ? ((HWModule)entry.Key).ConfigElement : entry.Key is Board ? ((Board)entry.Key).ConfigElement : null;
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "HardwareObject", entry.Key }, { "Properties", entry.Key.Data }, { "HardwareAccess", HardwareAccess },
                    { "ConfigurationElement", configuration }, { "Channel", 0u }
                };
                try
                {
                    IWorkingNode monitoring = configuration == null ? null : (IWorkingNode)((IDataModelNode)configuration.ConfigData).ConsistentNode.CreateWorking();
                    IWorkingNode signals;
                    if (monitoring != null)
                    {
                        parameters["Monitoring"] = monitoring.TryGetNode("Signal Monitoring", out signals) ? signals : monitoring;
                    }
                    executed += TaskRunner.Run(entry.Value, parameters, names);
                    foreach (IModuleChannel channel in configuration is IModuleConfiguration ? ((IModuleConfiguration)configuration).Channels : new IModuleChannel[0])
                    {
                        if (monitoring.TryGetNode(channel.ConfigData.Name + "\\Signal Monitoring", out signals))
                        {
                            Dictionary<string, object> ofChannel = new Dictionary<string, object>(parameters);
                            ofChannel["Channel"] = channel.ChannelNo;
                            ofChannel["Monitoring"] = signals;
                            executed += TaskRunner.Run(entry.Value.Where(TakesMonitoring), ofChannel, names);
                        }
                    }
                }
                catch (Exception e)
                {
                    logger.Warn("Task " + string.Join(", ", names) + " failed for " + entry.Key, e);
                }
            }
            return executed;
        }

        private static bool TakesMonitoring(ITask task)
        {
            return task.GetType().GetProperties().Any(p => p.GetCustomAttributes(typeof(ParameterAttribute), true).Cast<ParameterAttribute>().Any(a => a.Name == "Monitoring"));
        }

        internal ICollection ChildrenOf(HardwareObject parent)
        {
            return elements.FindAll(e => e.Parent == parent);
        }

        internal ICollection<T> Of<T>(HardwareObject parent)
        {
            List<T> result = new List<T>();
            foreach (HardwareObject element in elements)
            {
                if (element is T && (parent == null || element.Parent == parent)) { result.Add((T)(object)element); }
            }
            return result;
        }

        /// <summary>The elements of the module type (e.g. "Board", "MC", "CON"); null: all elements.</summary>
        public ICollection<IHardwareObject> GetElements(string elementType)
        {
            return elements.FindAll(e => elementType == null || e.ModulePosition.ModuleType == elementType).ConvertAll(e => (IHardwareObject)e);
        }

        public IHardwareObject GetHWObject(ModulePosition pos)
        {
            string id = pos.GetId();
            return pos.ModuleType == "System" && id == ModulePosition.GetId() ? this : (IHardwareObject)elements.Find(e => e.ModulePosition.GetId() == id);
        }

        public IHardwareObject GetHWObject(IPinPosition pos)
        {
            return elements.Find(e => !(e is Board) && !(e is Rack) && e.ModulePosition.System == pos.System && e.ModulePosition.Rack == pos.Rack
                && e.ModulePosition.Layer == pos.Layer && e.ModulePosition.Board == pos.Board && e.ModulePosition.Slot == pos.Slot);
        }

        /// <summary>The object (not a board or rack) at the pin's position whose module type is the pin's slot type.</summary>
        public IHardwareObject GetHWObject(Frame.IPinPosition pos)
        {
            return elements.Find(e => !(e is Board) && !(e is Rack) && e.ModulePosition.System == pos.System && e.ModulePosition.Rack == pos.Rack
                && e.ModulePosition.Layer == pos.Layer && e.ModulePosition.Board == pos.Board && e.ModulePosition.Slot == pos.Slot && e.ModulePosition.ModuleType == pos.SlotType);
        }

        public IBoard GetBoard(ModulePosition pos)
        {
            return (IBoard)elements.Find(e => e is Board && e.ModulePosition.System == pos.System && e.ModulePosition.Rack == pos.Rack
                && e.ModulePosition.Layer == pos.Layer && e.ModulePosition.Board == pos.Board);
        }

        /// <summary>The computation node's signal that the device's routing joined the module's signal to; null if none.</summary>
        public ICNSignal GetRoutedCNSignal(IHWSignal hwSignal)
        {
            return elements.OfType<IONode>().SelectMany(n => n.Components).SelectMany(c => c.Channels).SelectMany(c => c.Signals)
                .FirstOrDefault(s => s.RoutedSignals.Contains(hwSignal as ISignal));
        }

        /// <summary>The modules' signals that the device's routing joined to the computation node's signal.</summary>
        public IHWSignal[] GetRoutedHWSignals(ICNSignal cnSignal)
        {
            Signal signal = cnSignal as Signal;
            return signal == null ? new IHWSignal[0] : signal.RoutedSignals.OfType<IHWSignal>().ToArray();
        }

        public void SetDevicePlugin(IDevicePlugin plugin) { devicePlugin = plugin; }

        /// <summary>The topology needs an update when one of its objects does.</summary>
        public void CheckFirmwareVersion()
        {
            UpdateRequired = elements.Exists(e => e.UpdateRequired);
        }

        public ProcessorState ReadProcessorMode()
        {
            IDeviceAccess access = HardwareAccess as IDeviceAccess;
            if (access == null)
            {
                throw new InvalidOperationException("The topology " + Name + " has no hardware access.");
            }
            return (ProcessorState)access.ReadProcessorMode();
        }
    }

    /// <summary>Builds the hardware objects of one topology (the one created last) from the inventory.</summary>
    public class TopologyBuilder : ITopologyBuilder
    {
        private Topology topology;

        public string SystemType { get; private set; }

        public INodeCreator GetNodeCreator(string kind) { return new DataNodeCreator(); }

        public void SetSystemType(string systemType) { SystemType = systemType; }

        public ITopology CreateTopology(string name, ModulePosition position)
        {
            topology = new Topology(name, position, new DataNode(name));
            return topology;
        }

        /// <summary>Adds the element to the topology; a value of its data committed from the working model is handed to
        /// the topology's data event broker (see <see cref="DataNode"/>).</summary>
        private T Add<T>(T element) where T : HardwareObject
        {
            topology.Add(element);
            DataNode data = element.Data as DataNode;
            if (data != null)
            {
                data.ConsistentNode.Tags[DataNode.BrokerTag] = topology.DataEventBroker;
            }
            return element;
        }

        public IHardwareObject CreateRack(string name, ModulePosition position, INode data)
        {
            return Add(new Rack(name, position, data, topology));
        }

        public IHardwareObject CreateBoard(string name, ModulePosition position, INode data, IDictionary<string, object> parameters)
        {
            return Add(new Board(name, position, data, parameters, topology));
        }

        public IHardwareObject CreateIONode(string name, ModulePosition position, INode data)
        {
            return Add(new IONode(name, position, data, topology));
        }

        public Frame.IHWModule CreateHWModule(string name, INode data, ModulePosition position, IDictionary<string, object> parameters)
        {
            return Add(new HWModule(name, position, data, parameters, topology));
        }

        public Frame.IHWModule CreateHWModule(string name, INode data, ModulePosition position)
        {
            return CreateHWModule(name, data, position, null);
        }

        public IHardwareObject CreateConnector(string name, ModulePosition position, INode data)
        {
            return Add(new ConnectorObject(name, position, data, topology));
        }

        public IHardwareObject CreateHardwareObject(string name, ModulePosition position, INode data)
        {
            return Add(new HardwareObject(name, position, data, null, topology, position.ModuleType));
        }
    }
}
