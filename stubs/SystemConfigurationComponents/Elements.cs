// Stand-in: the common part of the system configuration components that the system configuration (053) creates by type
// name for a "BDH" application besides the hardware topology: the device topology (torneTec.Hcs.DeviceTopology), the I/O
// function library (torneTec.Hcs.IOFcnLib), the model interfaces (ModelSupport) and the external wiring (ExternalWiring).
// Their real content (device catalogue, function library, model interfaces, wiring) is not in this code base: a component
// holds only the element classes given to it and the blocks made of them. This file: the element class (a tree item of its
// component and the topology class of its blocks), the block and the port.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.TopologyEditing;

namespace torneTec.HostCoreServer.SystemConfigurationComponents
{
    /// <summary>A port of the blocks of an element class: its name, signal direction, type and side (inner or outer).</summary>
    public class PortDefinition
    {
        public PortDefinition(string name, SignalDirection direction, string ownType, bool inner)
        {
            Name = name;
            Direction = direction;
            OwnType = ownType;
            Inner = inner;
        }

        public string Name { get; private set; }
        public SignalDirection Direction { get; private set; }
        public string OwnType { get; private set; }
        public bool Inner { get; private set; }
    }

    /// <summary>
    /// A kind of element of a component, named with the ports its blocks have, as the caller asks for it: a tree item of the
    /// component (given to it with AddToTopology or to its topology builder) and the topology class of the blocks made of it.
    /// </summary>
    public class ElementClass : ITreeItem, ITopologyClass
    {
        private readonly List<PortDefinition> ports = new List<PortDefinition>();
        private readonly ArrayList blocks = new ArrayList();

        public ElementClass(ComponentType component, string name)
        {
            Component = component;
            Name = name;
        }

        public ElementClass AddPort(string name, SignalDirection direction, string ownType, bool inner)
        {
            ports.Add(new PortDefinition(name, direction, ownType, inner));
            return this;
        }

        public string Name { get; private set; }
        public ComponentType Component { get; private set; }
        public IList<PortDefinition> Ports { get { return ports; } }
        public bool IsBlockCreatable() { return true; }
        public ITreeItem Parent { get { return null; } }
        public ICollection SubTreeItems { get { return new ArrayList(); } }
        public IConsistentNode Properties { get { return null; } }
        /// <summary>The blocks of the component made of this class.</summary>
        public IList ExistingBlocks { get { return blocks; } }
        public string TreeItemType { get { return Name; } }
        public ItemState State { get { return ItemState.Persistent; } }
        public override string ToString() { return Name; }
    }

    /// <summary>A block of a component: an element of its class, with a port for each of the class's ports.</summary>
    public class Block : IBlock, ITopologyElement
    {
        private readonly ArrayList innerPorts = new ArrayList();
        private readonly ArrayList outerPorts = new ArrayList();
        private readonly ElementClass elementClass;

        public Block(string id, ElementClass elementClass, BlockType blockType, Func<Block, PortDefinition, Port> createPort)
        {
            Id = id;
            this.elementClass = elementClass;
            BlockType = blockType;
            foreach (PortDefinition definition in elementClass.Ports)
                (definition.Inner ? innerPorts : outerPorts).Add(createPort(this, definition));
        }

        public string Id { get; private set; }
        public string Name { get { return Id; } }
        public BlockType BlockType { get; private set; }
        public BlockState BlockState { get { return BlockState.Ok; } }
        public ComponentType Component { get { return elementClass.Component; } }
        public ITreeItem TreeItem { get { return elementClass; } }
        public ICollection SubBlocks { get { return null; } }
        public ICollection InnerPorts { get { return innerPorts; } }
        public ICollection OuterPorts { get { return outerPorts; } }
        public IConsistentNode ConfigData { get { return null; } }
        public bool Visible { get { return true; } }
        public ISubBlock ParentBlock { get { return null; } }
        public bool IsDeletable { get { return true; } }
        public IEnumerable<Port> Ports { get { return innerPorts.Cast<Port>().Concat(outerPorts.Cast<Port>()); } }
        public ITopologyClass GetTopologyClass() { return elementClass; }
        public override string ToString() { return Name; }
    }

    /// <summary>A port of a block, as its class defines it; it allows one link.</summary>
    public class Port : ICorePort
    {
        private readonly ArrayList links = new ArrayList();
        private readonly Block block;
        private readonly PortDefinition definition;

        public Port(Block block, PortDefinition definition)
        {
            this.block = block;
            this.definition = definition;
        }

        public string Name { get { return definition.Name; } }
        public ICollection Links { get { return links; } }
        public string OwnType { get { return definition.OwnType; } }
        public SignalDirection Direction { get { return definition.Direction; } }
        public int Width { get { return 1; } }
        public bool MultipleLinksAllowed { get { return false; } }
        public IConsistentNode Properties { get { return null; } }
        public PortState PortState { get { return PortState.Ok; } }
        public PortDirection ViewDirection
        {
            get
            {
                switch (definition.Direction)
                {
                    case SignalDirection.In:
                    case SignalDirection.InportPort:
                        return PortDirection.In;
                    case SignalDirection.Out:
                    case SignalDirection.Outport:
                    case SignalDirection.OutportInverted:
                    case SignalDirection.OutportNegated:
                        return PortDirection.Out;
                    default:
                        return PortDirection.InOut;
                }
            }
        }
        public bool Enabled { get { return true; } }
        public ISubBlock Parent { get { return block; } }
        public IBlock MainBlock { get { return block; } }
        public bool IsInnerPort { get { return definition.Inner; } }
        public bool IsDeletable { get { return false; } }
        public void AddLink(ILink link) { links.Add(link); }
        public void LinkCreated(ILink link) { }
        public void RemoveLink(ILink link) { links.Remove(link); }
        public string GetId() { return block.Id + "/" + Name; }
        public override string ToString() { return Name; }
    }
}
