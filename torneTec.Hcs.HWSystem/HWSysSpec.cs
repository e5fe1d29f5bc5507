using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer.DataStoring;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.TopologyEditing;

namespace torneTec.HostCoreServer.HWSystem
{
    /// <summary>
    /// The hardware topology component of the system configuration (component type HardwareTopology),
    /// created by the system configuration with itself as argument. Its tree roots are the hardware
    /// topologies added to it; its blocks are the existing blocks of their tree items and the blocks
    /// created for them (a module block is a tree item of its own) or given to it. The hardware configuration is the module blocks
    /// that are part of the system configuration. It keeps the inventory of each device topology with the configuration.
    /// </summary>
    public class HWSysSpec : IHWSystem, IHwConfigurationComponent, ICoreSerialize
    {
        private readonly ISystemConfiguration systemConfiguration;
        private readonly ArrayList treeRoots = new ArrayList();
        private readonly List<IBlock> blocks = new List<IBlock>();

        private class HWConfigCollection : List<IModuleBlock>, IHWConfigCollection { }

        public HWSysSpec(ISystemConfiguration systemConfiguration)
        {
            this.systemConfiguration = systemConfiguration;
            DigitalRouting = new List<HardwareRouting>();
            AnalogRouting = new List<HardwareRouting>();
            TopologyBuilder = new HardwareTopologyBuilder(this, systemConfiguration);
        }

        /// <summary>The blocks of this component.</summary>
        public List<IBlock> Blocks { get { return blocks; } }

        public ComponentType ComponentType { get { return ComponentType.HardwareTopology; } }

        public string Name { get { return "Hardware"; } }

        public IList TreeRoots { get { return treeRoots; } }

        /// <summary>The first hardware topology among the tree roots; null when none was added.</summary>
        public ITopology Topology
        {
            get
            {
                foreach (object root in treeRoots)
                    if (root is ITopology)
                        return (ITopology)root;
                return null;
            }
        }

        public IHWConfigCollection HWConfig
        {
            get
            {
                HWConfigCollection modules = new HWConfigCollection();
                foreach (IBlock block in blocks)
                    if (block is IModuleBlock && systemConfiguration.IsPartOfConfiguration(block))
                        modules.Add((IModuleBlock)block);
                return modules;
            }
        }

        public ICollection<IChannel> AllChannels
        {
            get
            {
                List<IChannel> channels = new List<IChannel>();
                foreach (IBlock block in blocks)
                    if (block.SubBlocks != null)
                        foreach (object subBlock in block.SubBlocks)
                            if (subBlock is IChannel)
                                channels.Add((IChannel)subBlock);
                return channels;
            }
        }

        public IList<HardwareRouting> DigitalRouting { get; set; }

        public IList<HardwareRouting> AnalogRouting { get; set; }

        public string Filename { get; set; }

        public string MigrateHtfFile { get { return null; } }

        /// <summary>The component's own builder: it puts the module blocks of the devices' topologies into the configuration.</summary>
        public ITopologyBuilder TopologyBuilder { get; private set; }

        public ICoreSignalChainBuilder SignalChainBuilder { get { return null; } }

        public event EventHandler<BlockChangedEventArgs> ConfigurationChanged;
        public event EventHandler<TreesChangedEventArgs> TopologyChanged;
        public event CompatibilityChecker CompatibilityChecked;
        public event HardwareProgressEventHandler Progress;

        /// <summary>From now on the channels of this component's blocks are marked used while they are part of the configuration.</summary>
        public void Init()
        {
            ISystemConfigurationEvents events = systemConfiguration as ISystemConfigurationEvents;
            if (events != null)
                events.ConfigurationElementsChanged += (sender, e) => blocks.ForEach(block => MarkUsedChannels(block, true));
        }

        /// <summary>A hardware block is its tree item, or the block that exists for it (a module's block): only a tree
        /// item that a block can be created for gives one.</summary>
        public IBlock CreateBlock(ITreeItem treeItem)
        {
            IBlock block = null;
            if (treeItem.IsBlockCreatable())
                block = treeItem as IBlock ?? (treeItem.ExistingBlocks.Count > 0 ? treeItem.ExistingBlocks[0] as IBlock : null);
            if (block == null)
                throw new InvalidBlockTypeException("No hardware block can be created for " + treeItem.TreeItemType + " '" + treeItem.Name + "'.");
            if (!blocks.Contains(block))
                blocks.Add(block);
            MarkUsedChannels(block, true);
            return block;
        }

        public void DeleteBlock(IBlock block)
        {
            blocks.Remove(block);
            MarkUsedChannels(block, false);
        }

        /// <summary>A channel of a block is used while the block is one of this component's and the channel part of the configuration.</summary>
        private void MarkUsedChannels(IBlock block, bool isComponentBlock)
        {
            if (block.SubBlocks != null)
                foreach (object subBlock in block.SubBlocks)
                    if (subBlock is IChannel)
                        ((IChannel)subBlock).IsUsed = isComponentBlock && systemConfiguration.IsPartOfConfiguration((ISubBlock)subBlock);
        }

        public IBlock GetBlock(string id) { return blocks.Find(b => b.Id == id); }

        public ICorePort GetInnerPort(string id) { return FindPort(id, true); }

        public ICorePort GetOuterPort(string id) { return FindPort(id, false); }

        private ICorePort FindPort(string id, bool inner)
        {
            foreach (IBlock block in blocks)
            {
                ICorePort port = FindPort(block, id, inner);
                if (port != null)
                    return port;
            }
            return null;
        }

        /// <summary>The port of the id of the block or of one of its sub blocks (a module's channels).</summary>
        private static ICorePort FindPort(ISubBlock block, string id, bool inner)
        {
            foreach (ICorePort port in inner ? block.InnerPorts : block.OuterPorts)
                if (port.GetId() == id)
                    return port;
            if (block.SubBlocks != null)
                foreach (ISubBlock subBlock in block.SubBlocks)
                {
                    ICorePort port = FindPort(subBlock, id, inner);
                    if (port != null)
                        return port;
                }
            return null;
        }

        public IHWSignal[] GetRoutedHWSignals(ICNSignal cnSignal) { return Topology.GetRoutedHWSignals(cnSignal); }

        public ICNSignal GetRoutedCNSignal(IHWSignal hwSignal) { return Topology.GetRoutedCNSignal(hwSignal); }

        /// <summary>Adds a hardware tree (a topology) as root; the blocks among its items become blocks of this component.</summary>
        public void AddToTopology(ITreeItem rootItem)
        {
            treeRoots.Add(rootItem);
            Visit(rootItem, block => { if (!blocks.Contains(block)) blocks.Add(block); });
            OnTopologyChanged(rootItem, TreeModification.Added);
        }

        public void RemoveFromTopology(ITreeItem rootItem)
        {
            treeRoots.Remove(rootItem);
            Visit(rootItem, block => blocks.Remove(block));
            OnTopologyChanged(rootItem, TreeModification.Removed);
        }

        public void ClearTopology()
        {
            foreach (ITreeItem root in treeRoots.ToArray())
                RemoveFromTopology(root);
        }

        internal static void Visit(ITreeItem item, Action<IBlock> visit)
        {
            if (item.ExistingBlocks != null)
                foreach (IBlock block in item.ExistingBlocks)
                    visit(block);
            if (item.SubTreeItems != null)
                foreach (object sub in item.SubTreeItems)
                    if (sub is ITreeItem)
                        Visit((ITreeItem)sub, visit);
        }

        private void OnTopologyChanged(ITreeItem root, TreeModification modification)
        {
            EventHandler<TreesChangedEventArgs> handler = TopologyChanged;
            if (handler != null)
                handler(this, new TreesChangedEventArgs(this, new Dictionary<ITreeItem, TreeModification> { { root, modification } }));
        }

        /// <summary>The trees are compatible unless a checker registered for it answers incompatible.</summary>
        public bool CheckCompatibility(IList treeRoots, IComparisonManager manager)
        {
            CompatibilityChecker checker = CompatibilityChecked;
            return checker == null || checker(treeRoots, manager) != HWTCompatibility.Incompatible;
        }

        /// <summary>Reads the configuration of every module of the hardware configuration from its hardware.</summary>
        public void ReadConfiguration()
        {
            foreach (IModuleBlock module in HWConfig)
                module.ReadConfiguration();
        }

        /// <summary>Writes the configuration of every module of the hardware configuration to its hardware.</summary>
        public void WriteConfiguration()
        {
            foreach (IModuleBlock module in HWConfig)
                module.WriteConfiguration();
        }

        public IEnumerable<ICoreMessageContainer> GetStatusInformation(ISignalChainElement element) { return new ICoreMessageContainer[0]; }

        public ICollection ShowInstalledPlugins() { return new ArrayList(); }

        public IEnumerable<IDataTransferType> GetProvidedTransferTypes(ICollection<ISignalChainElement> entities, ISignalChainElement reference) { return new IDataTransferType[0]; }

        public void ExecuteDataTransfer(ICollection<ISignalChainElement> sender, ISignalChainElement receiver, IDataTransferType transferType)
        {
            throw new NotSupportedException("The hardware topology provides no data transfer.");
        }

        public void FillDataSet(ISignalChainElement entity, IConsistentNode data) { }

        public void ApplyDataSet(ISignalChainElement entity, IConsistentNode data) { }

        /// <summary>Writes the inventory of each device topology among the tree roots, from which <see cref="Read"/> builds it again.</summary>
        public void Write(ICoreSerializeNode node)
        {
            foreach (Frame.Builder.Topology topology in treeRoots.OfType<Frame.Builder.Topology>())
                if (topology.Inventory != null)
                    node.Nodes.Create("Topology").Elements.Create("Inventory").Value = string.Join(" ", topology.Inventory);
        }

        /// <summary>Builds each topology written again from its inventory (063's reader, offline: without hardware access) and
        /// makes the topologies read the component's own trees in place of those it held: their module blocks have the ids
        /// of the blocks written, so the configuration's ports, links and working views are read back to them. A component
        /// written without a device topology keeps what it holds.</summary>
        public void Read(ICoreSerializeNode node)
        {
            if (node.Nodes.Count > 0)
            {
                ClearTopology();
                blocks.Clear();
            }
            foreach (ICoreSerializeNode topologyNode in node.Nodes)
            {
                uint[] inventory = Array.ConvertAll(Convert.ToString(topologyNode.Elements.Item("Inventory").Value).Split(' '), uint.Parse);
                Frame.Builder.Topology topology = (Frame.Builder.Topology)new InventoryReader(inventory).CreateTopology();
                topology.Inventory = inventory;
                topology.InitializeStructure();
                AddToTopology(topology);
            }
        }

        /// <summary>The hardware topology comes from the platform's devices (AddToTopology) and is kept with the configuration
        /// (Write/Read); no topology file is read or written here.</summary>
        public void LoadTopology(IStoragePart context) { throw new NotSupportedException("No hardware topology file is read: the topology is added from the devices."); }

        public void SaveTopology(ITransactionToken transactionToken) { throw new NotSupportedException("No hardware topology file is written: the topology is added from the devices."); }

        public IList ReadTopologyFile(string topologyFile) { throw new NotSupportedException("No hardware topology file is read: the topology is added from the devices."); }

        public void WriteTopologyFile(string topologyFile) { throw new NotSupportedException("No hardware topology file is written: the topology is added from the devices."); }
    }
}
