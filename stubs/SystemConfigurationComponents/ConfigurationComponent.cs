// Stand-in: the common part of the system configuration components of a "BDH" application (see Elements.cs): the component,
// which holds the element classes given to it (its tree roots) and the blocks made of them, keeps them in the configuration
// file, and its topology builder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer.DataStoring;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.TopologyEditing;

namespace torneTec.HostCoreServer.SystemConfigurationComponents
{
    /// <summary>
    /// A component of the system configuration, created by it with itself as argument. Its tree roots are the element classes
    /// given to it; a block is made of one of them (the class is added to the roots when it is not there yet). No topology file
    /// is read or written: what the component holds is kept in the configuration (Write, Read).
    /// </summary>
    public abstract class ConfigurationComponent : ICoreSystemConfigurationComponent, ITopologyComponent, ICoreSerialize
    {
        protected readonly ISystemConfiguration systemConfiguration;
        private readonly ArrayList treeRoots = new ArrayList();
        private readonly List<Block> blocks = new List<Block>();
        private readonly BlockType blockType;

        protected ConfigurationComponent(ISystemConfiguration systemConfiguration, ComponentType componentType, string name, BlockType blockType)
        {
            this.systemConfiguration = systemConfiguration;
            this.blockType = blockType;
            ComponentType = componentType;
            Name = name;
            TopologyBuilder = new ComponentTopologyBuilder(this, systemConfiguration);
        }

        public ComponentType ComponentType { get; private set; }

        public string Name { get; private set; }

        public IList TreeRoots { get { return treeRoots; } }

        /// <summary>The blocks of this component.</summary>
        public IList<Block> Blocks { get { return blocks; } }

        public string Filename { get; set; }

        public ITopologyBuilder TopologyBuilder { get; private set; }

        public ICoreSignalChainBuilder SignalChainBuilder { get { return null; } }

        public event EventHandler<BlockChangedEventArgs> ConfigurationChanged;
        public event EventHandler<TreesChangedEventArgs> TopologyChanged;
        public event CompatibilityChecker CompatibilityChecked;

        public void Init() { }

        /// <summary>The port of a block of this component made after the definition.</summary>
        protected virtual Port CreatePort(Block block, PortDefinition definition) { return new Port(block, definition); }

        /// <summary>Called after a block was made (created) or deleted.</summary>
        protected virtual void OnBlockChanged(Block block, bool created) { }

        /// <summary>A block of the element class, named after it ("Sensor_1", "Sensor_2"...).</summary>
        public IBlock CreateBlock(ITreeItem treeItem)
        {
            ElementClass elementClass = treeItem as ElementClass;
            if (elementClass == null || elementClass.Component != ComponentType)
                throw new InvalidBlockTypeException("No block of the " + Name + " can be created for " + treeItem.TreeItemType + " '" + treeItem.Name + "'.");
            int number = 1;
            while (GetBlock(elementClass.Name + "_" + number) != null)
                number++;
            return AddBlock(elementClass.Name + "_" + number, elementClass);
        }

        private Block AddBlock(string id, ElementClass elementClass)
        {
            if (!treeRoots.Contains(elementClass))
                AddToTopology(elementClass);
            Block block = new Block(id, elementClass, blockType, CreatePort);
            blocks.Add(block);
            elementClass.ExistingBlocks.Add(block);
            OnBlockChanged(block, true);
            return block;
        }

        public void DeleteBlock(IBlock block)
        {
            Block own = block as Block;
            if (own == null || !blocks.Remove(own))
                return;
            own.TreeItem.ExistingBlocks.Remove(own);
            OnBlockChanged(own, false);
        }

        public IBlock GetBlock(string id) { return blocks.Find(b => b.Id == id); }

        public ICorePort GetInnerPort(string id) { return FindPort(id, true); }

        public ICorePort GetOuterPort(string id) { return FindPort(id, false); }

        private ICorePort FindPort(string id, bool inner)
        {
            return blocks.SelectMany(b => b.Ports).FirstOrDefault(p => p.IsInnerPort == inner && p.GetId() == id);
        }

        public void AddToTopology(ITreeItem rootItem)
        {
            treeRoots.Add(rootItem);
            OnTopologyChanged(rootItem, TreeModification.Added);
        }

        public void RemoveFromTopology(ITreeItem rootItem)
        {
            treeRoots.Remove(rootItem);
            OnTopologyChanged(rootItem, TreeModification.Removed);
        }

        public void ClearTopology()
        {
            foreach (ITreeItem root in treeRoots.ToArray())
                RemoveFromTopology(root);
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

        public IEnumerable<ICoreMessageContainer> GetStatusInformation(ISignalChainElement element) { return new ICoreMessageContainer[0]; }

        public ICollection ShowInstalledPlugins() { return new ArrayList(); }

        /// <summary>The component offers no data transfer, so it has none to execute.</summary>
        public IEnumerable<IDataTransferType> GetProvidedTransferTypes(ICollection<ISignalChainElement> entities, ISignalChainElement reference) { return new IDataTransferType[0]; }

        public void ExecuteDataTransfer(ICollection<ISignalChainElement> sender, ISignalChainElement receiver, IDataTransferType transferType) { }

        public void FillDataSet(ISignalChainElement entity, IConsistentNode data) { }

        public void ApplyDataSet(ISignalChainElement entity, IConsistentNode data) { }

        public void LoadTopology(IStoragePart context) { throw new NotSupportedException("No topology file is read: the " + Name + " holds what is given to it."); }

        public void SaveTopology(ITransactionToken transactionToken) { throw new NotSupportedException("No topology file is written: the " + Name + " is kept in the configuration."); }

        public IList ReadTopologyFile(string topologyFile) { throw new NotSupportedException("No topology file is read: the " + Name + " holds what is given to it."); }

        public void WriteTopologyFile(string topologyFile) { throw new NotSupportedException("No topology file is written: the " + Name + " is kept in the configuration."); }

        /// <summary>Writes the element classes (with their ports) and the blocks made of them.</summary>
        public virtual void Write(ICoreSerializeNode node)
        {
            ICoreSerializeNode classes = node.Nodes.Create("Classes");
            foreach (ElementClass elementClass in treeRoots.OfType<ElementClass>())
            {
                ICoreSerializeNode classNode = classes.Nodes.Create("Class");
                classNode.Attributes.Create("name").Value = elementClass.Name;
                foreach (PortDefinition port in elementClass.Ports)
                {
                    ICoreSerializeNode portNode = classNode.Nodes.Create("Port");
                    portNode.Attributes.Create("name").Value = port.Name;
                    portNode.Attributes.Create("direction").Value = port.Direction.ToString();
                    portNode.Attributes.Create("ownType").Value = port.OwnType;
                    portNode.Attributes.Create("inner").Value = port.Inner.ToString();
                }
            }
            ICoreSerializeNode blocksNode = node.Nodes.Create("Blocks");
            foreach (Block block in blocks)
            {
                ICoreSerializeNode blockNode = blocksNode.Nodes.Create("Block");
                blockNode.Attributes.Create("id").Value = block.Id;
                blockNode.Attributes.Create("class").Value = block.TreeItem.Name;
            }
        }

        /// <summary>Makes the element classes and the blocks written again, with their ids.</summary>
        public virtual void Read(ICoreSerializeNode node)
        {
            foreach (Block block in blocks.ToArray())
                DeleteBlock(block);
            ClearTopology();
            Dictionary<string, ElementClass> classes = new Dictionary<string, ElementClass>();
            foreach (ICoreSerializeNode classNode in node.Nodes.Item(0).Nodes)
            {
                ElementClass elementClass = new ElementClass(ComponentType, classNode.Attributes.Item("name").Value);
                foreach (ICoreSerializeNode portNode in classNode.Nodes)
                    elementClass.AddPort(portNode.Attributes.Item("name").Value, (SignalDirection)Enum.Parse(typeof(SignalDirection), portNode.Attributes.Item("direction").Value),
                        portNode.Attributes.Item("ownType").Value, bool.Parse(portNode.Attributes.Item("inner").Value));
                classes[elementClass.Name] = elementClass;
                AddToTopology(elementClass);
            }
            foreach (ICoreSerializeNode blockNode in node.Nodes.Item(1).Nodes)
                AddBlock(blockNode.Attributes.Item("id").Value, classes[blockNode.Attributes.Item("class").Value]);
        }
    }

    /// <summary>
    /// The topology builder of a component: it creates a block of an element class (one of the component's tree roots, or a
    /// class the caller asks for) and puts it into the system configuration; deleting a block takes it out and deletes it.
    /// A copy is a new block of the same class. Blocks are not placed under others, so nothing is moved.
    /// </summary>
    public class ComponentTopologyBuilder : ITopologyBuilder
    {
        private readonly ConfigurationComponent component;
        private readonly ISystemConfiguration systemConfiguration;

        public ComponentTopologyBuilder(ConfigurationComponent component, ISystemConfiguration systemConfiguration)
        {
            this.component = component;
            this.systemConfiguration = systemConfiguration;
        }

        /// <summary>The element classes of the component; blocks are created at the top only.</summary>
        public ICollection<ITopologyClass> GetCreatableElementClasses(ITopologyElement parent, ITopologyElement follower)
        {
            return parent != null ? new ITopologyClass[0] : component.TreeRoots.OfType<ITopologyClass>().ToArray();
        }

        public ITopologyElement CreateElement(ITopologyClass topologyClass, ITopologyElement parent, ITopologyElement follower)
        {
            ElementClass elementClass = topologyClass as ElementClass;
            if (elementClass == null || parent != null)
                throw new InvalidBlockTypeException("The " + component.Name + " creates no " + topologyClass.Name + (parent != null ? " under " + parent : "") + ".");
            IBlock block = systemConfiguration.CreateBlock(elementClass);
            systemConfiguration.AddToConfiguration(block);
            return (ITopologyElement)block;
        }

        public bool IsDeletable(ITopologyElement element)
        {
            return element is Block && component.Blocks.Contains((Block)element);
        }

        /// <summary>Takes the block out of the configuration, which deletes it; a block outside the configuration is deleted.</summary>
        public void DeleteElement(ITopologyElement element)
        {
            IBlock block = (IBlock)element;
            if (systemConfiguration.IsPartOfConfiguration(block))
                systemConfiguration.RemoveFromConfiguration(block);
            else
                component.DeleteBlock(block);
        }

        [Obsolete("Use IsPastable or IsMovable instead.")]
        public bool IsInsertable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { return IsPasteable(element, parent, follower); }

        public bool IsMovable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { return false; }

        public bool IsPasteable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { return parent == null && IsDeletable(element); }

        public void MoveElement(ITopologyElement element, ITopologyElement parent, ITopologyElement follower)
        {
            throw new NotSupportedException("The blocks of the " + component.Name + " are not placed under others: they are not moved.");
        }

        public ITopologyElement CopyElement(ITopologyElement element, ITopologyElement parent, ITopologyElement follower, bool deepCopy)
        {
            return CreateElement(element.GetTopologyClass(), parent, follower);
        }
    }
}
