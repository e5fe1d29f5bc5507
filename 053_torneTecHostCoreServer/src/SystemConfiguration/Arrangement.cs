/*
 * Keeps a named set of ports taken from a system configuration, and derives its blocks and links
 * from those ports instead of storing them. Sub-blocks, links and ports passed to Add or Remove
 * all become port additions or removals, worked out under the configuration's lock. An
 * items-changed notification is then raised after that lock is released, and only when at least
 * one port was really added or removed. Renaming checks the new name against the parent's other
 * children and raises an arrangements-changed event. Write stores each port's id with its main
 * block's component name, and Read resolves them back through that component.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using torneTec.HostCoreServer.TopologyEditing;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// COM clients see the object only through IArrangement, because ClassInterfaceType.None
    /// suppresses the generated class interface; MarshalByRefObject makes remoting callers share
    /// this one instance by reference.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IArrangement))]
    [ClassInterface(ClassInterfaceType.None)]
    public class Arrangement : MarshalByRefObject, IArrangement, ICoreSerialize
    {

        #region Constructors - Initializers
        /// <summary>
        /// The name is stored without the checks that the Name setter applies; Parent stays null
        /// until SetParent is called.
        /// </summary>
        internal Arrangement(string name, SystemConfiguration systemConfiguration)
        {
            this.name = name;
            this.systemConfiguration = systemConfiguration;
        }

        /// <summary>
        /// Leaves the name null until Name is assigned; Read does not set it.
        /// </summary>
        internal Arrangement(SystemConfiguration systemConfiguration)
        {
            this.systemConfiguration = systemConfiguration;
        }
        #endregion


        #region ITopologyElement Members

        /// <summary>
        /// Builds the path recursively from the top-level group down; with a parent named "Rack"
        /// that has no parent and a name of "A", the result is "Rack", the platform directory
        /// separator, then "A".
        /// </summary>
        public string GetHierarchicalName()
        {
            IArrangementGroup parent = Parent;
            StringBuilder ret = new StringBuilder(Name);
            if (parent != null)
            {
                // The separator is inserted at index 0 first, and the parent's name is then
                // inserted in front of it, which gives parent + separator + name.
                ret.Insert(0, Path.DirectorySeparatorChar);
                ret.Insert(0, parent.GetHierarchicalName());
            }
            return ret.ToString();
        }
        #endregion

        #region IArrangement Members

        public string Name { 
            get 
            {
                lock (syncRoot)
                {
                    return name;
                }
            }
            set
            {
                // Validation runs before any lock is taken, so a bad value fails without blocking.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException("Arrangement name cannot be null or empty.");
                }
                // Both locks are held so that the uniqueness check and the assignment see the same
                // configuration state.
                lock (syncRoot)
                {
                    lock (systemConfiguration.SyncRoot)
                    {
                        // Assigning the current name does nothing: there is no uniqueness check
                        // and no event.
                        if (value != name)
                        {
                            // Uniqueness is checked among the siblings under the same parent,
                            // which may be null for a top-level arrangement.
                            if (systemConfiguration.IsUniqueLocalName(parent, value))
                            {
                                name = value;
                                // The event is raised while both locks are still held, so its
                                // handlers run inside them.
                                ArrangementsChangedEventArgs args = new ArrangementsChangedEventArgs(null, null, new IArrangement[] { this});
                                systemConfiguration.OnArrangementsChanged(args);
                            }
                            else
                            {
                                throw new DuplicatedNameException(string.Format("Arrangement '{0}' already exists", value));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the dictionary's live key view rather than a copy, and takes no lock;
        /// enumerating it while ports change can throw.
        /// </summary>
        public ICollection<IPort> Ports 
        { 
            get 
            {
                return ports.Keys;
            }
        }

        public ICollection<IBlock> Blocks 
        { 
            get 
            {
                // The dictionary works as a set, so three member ports on two blocks yield two
                // blocks.
                Dictionary<IBlock, bool> result = new Dictionary<IBlock, bool>();
                foreach (IPort port in ports.Keys)
                {
                    result[port.MainBlock] = true;
                }
                return result.Keys;
            }
        }

        /// <summary>
        /// Includes every link on any member port, even when the link's other end is not a member;
        /// a link between two member ports appears once.
        /// </summary>
        public ICollection<ILink> Links 
        {
            get
            {
                Dictionary<ILink, bool> result = new Dictionary<ILink, bool>();
                foreach (IPort port in ports.Keys)
                {
                    if (port.Links != null)
                    {
                        foreach (ILink link in port.Links)
                        {
                            result[link] = true;
                        }
                    }
                }
                return result.Keys;
            }
        }

        #region ICollection<ISignalChainElement> Members

        /// <summary>
        /// The port changes are computed under the configuration lock, but the notification is
        /// raised after the lock is released.
        /// </summary>
        public void Add(ISignalChainElement signalChainElement)
        {
            List<IPort> addedPorts;
            lock (systemConfiguration.SyncRoot)
            {
                addedPorts = AddSignalChainElementInternal(signalChainElement);
            }
            OnPortSetChanged(addedPorts, null);
        }

        public void Remove(ISignalChainElement signalChainElement)
        {
            List<IPort> removedPorts;
            lock (systemConfiguration.SyncRoot)
            {
                removedPorts = RemoveSignalChainElementInternal(signalChainElement);
            }
            OnPortSetChanged(null, removedPorts);
        }

        /// <summary>
        /// Raises one notification for the whole batch; a port reached twice in the batch is
        /// returned only the first time, so it is not listed twice.
        /// </summary>
        public void Add(IEnumerable<ISignalChainElement> signalChainElements)
        {
            List<IPort> addedPorts = new List<IPort>();
            lock (systemConfiguration.SyncRoot)
            {
                foreach (ISignalChainElement sige in signalChainElements)
                {
                    addedPorts.AddRange(AddSignalChainElementInternal(sige));
                }
            }
            OnPortSetChanged(addedPorts, null);
        }

        /// <summary>
        /// Same as the batch Add: one notification, and a port is listed only on the call that
        /// actually removed it.
        /// </summary>
        public void Remove(IEnumerable<ISignalChainElement> signalChainElements)
        {
            List<IPort> removedPorts = new List<IPort>();
            lock (systemConfiguration.SyncRoot)
            {
                foreach (ISignalChainElement sige in signalChainElements)
                {
                    removedPorts.AddRange(RemoveSignalChainElementInternal(sige));
                }
            }
            OnPortSetChanged(null, removedPorts);
        }

        #endregion

        #region IArrangementGroup Members

        public IArrangementGroup Parent
        {
            get { return parent; }
        }
        #endregion

        public IEnumerable<IArrangementGroup> SubGroups
        {
            // An arrangement is a leaf group with no subgroups.
            get { yield break; }
        }

        // Returns the type of this topology element.
        public ITopologyClass GetTopologyClass()
        {
            return ArrangementClass.ARRANGEMENT;
        }

        #endregion

        #region ICoreSerialize Members

        /// <summary>
        /// Expects the node's first child to hold one child per port, each with "id" and "owner"
        /// attributes. Ports that cannot be resolved, are already members or are not accepted by
        /// the configuration are skipped, and no change event is raised. Only the arrangement's own
        /// lock is taken.
        /// </summary>
        public void Read(ICoreSerializeNode node)
        {
            lock (syncRoot)
            {
                // A null node or a node with no children leaves the current ports unchanged.
                if ((node == null) || (node.Nodes.Count == 0))
                {
                    return;
                }

                foreach (ICoreSerializeNode portNode in node.Nodes.Item(0).Nodes)
                {
                    ICoreSerializeAttribute idAttribute = portNode.Attributes.Item("id");
                    string owner = portNode.Attributes.Item("owner").Value;
                    string portId = idAttribute.Value;
                    // Read related component.
                    string component = owner;
                    // Enum.Parse is case-sensitive and throws ArgumentException when owner is not
                    // a ComponentType name.
                    ComponentType cType = (ComponentType)Enum.Parse(typeof(ComponentType), component);
                    ICoreSystemConfigurationComponent compo = systemConfiguration.GetComponent(cType) as ICoreSystemConfigurationComponent;
                    // The id is tried as an inner port first, then as an outer port.
                    IPort port = compo.GetInnerPort(portId);
                    if (port == null)
                    {
                        port = compo.GetOuterPort(portId);
                    }
                    if (port != null)
                    {
                        AddPortInternal(port);
                    }
                }
            }
        }

        /// <summary>
        /// Produces the layout Read expects: a "Ports" child holding one "Port" node per member.
        /// The foreach casts each key to ICorePort, so a member that does not implement it throws
        /// InvalidCastException.
        /// </summary>
        public void Write(ICoreSerializeNode node)
        {
            lock (syncRoot)
            {
                if (node != null)
                {
                    ICoreSerializeNode nodePorts = node.Nodes.Create("Ports");
                    foreach (ICorePort port in ports.Keys)
                    {
                        ICoreSerializeNode nodePort = nodePorts.Nodes.Create("Port");
                        nodePort.Attributes.Create("id").Value = port.GetId();
                        // The owner is written as the enum name that Read later parses back with
                        // Enum.Parse.
                        nodePort.Attributes.Create("owner").Value = ((IPort)port).MainBlock.Component.ToString();
                    }
                }
            }
        }
        #endregion
        
        /// <summary>
        /// Takes no lock and raises no event.
        /// </summary>
        internal void SetParent(IArrangementGroup parent)
        {
            this.parent = parent;
        }

        internal void Clear()
        {
            // The keys are copied before Clear empties the dictionary, so the notification can
            // still list them; an empty arrangement raises nothing.
            List<IPort> removedPorts = new List<IPort>(ports.Keys);
            ports.Clear();

            OnPortSetChanged(null, removedPorts);
        }

        /// <summary>
        /// Dispatches on the runtime type in a fixed order, so an element that implements several
        /// of these interfaces is handled as a sub-block first; an unsupported type yields an empty
        /// list and therefore no event.
        /// </summary>
        private List<IPort> AddSignalChainElementInternal(ISignalChainElement element)
        {
            if (element is ISubBlock)
            {
                return AddBlockInternal((ISubBlock)element);
            }
            else if (element is ILink)
            {
                return AddLinkInternal((ILink)element);
            }
            else if (element is IPort)
            {
                return AddPortInternal((IPort)element);
            }
            else
            {
                return new List<IPort>(0);
            }
        }

        private List<IPort> RemoveSignalChainElementInternal(ISignalChainElement element)
        {
            if (element is ISubBlock)
            {
                return RemoveBlockInternal((ISubBlock)element);
            }
            else if (element is ILink)
            {
                return RemoveLinkInternal((ILink)element);
            }
            else if (element is IPort)
            {
                return RemovePortInternal((IPort)element);
            }
            else
            {
                return new List<IPort>(0);
            }
        }

        private void OnPortSetChanged(ICollection<IPort> addedPorts, ICollection<IPort> removedPorts)
        {
            // Example: adding a port that is already a member returns an empty list, so no event
            // is raised.
            if ((addedPorts != null && addedPorts.Count > 0) || (removedPorts != null && removedPorts.Count > 0))
            {
                ArrangementItemsChangedEventArgs args = new ArrangementItemsChangedEventArgs(this, addedPorts, removedPorts);
                systemConfiguration.OnArrangementItemsChanged(args);
            }
        }

        /// <summary>
        /// Additions run before removals, so a non-member port found in both lists is added, then
        /// removed, and is reported on both sides. Takes no lock.
        /// </summary>
        internal void ModifyPorts(ICollection<IPort> newPorts, ICollection<IPort> oldPorts)
        {
            List<IPort> addedPorts = new List<IPort>();
            List<IPort> removedPorts = new List<IPort>();
            if (newPorts != null)
            {
                foreach (IPort port in newPorts)
                {
                    addedPorts.AddRange(AddPortInternal(port));
                }
            }
            if (oldPorts != null)
            {
                foreach (IPort port in oldPorts)
                {
                    removedPorts.AddRange(RemovePortInternal(port));
                }
            }
            OnPortSetChanged(addedPorts, removedPorts);
        }

        private List<IPort> AddBlockInternal(ISubBlock block)
        {
            List<IPort> addedPorts = new List<IPort>();
            // Every port of the sub-block is considered; AddPortInternal filters out the ones the
            // configuration does not accept.
            ICollection<IPort> portsFromSubBlock = SystemConfiguration.GetPortsFromSubBlock(block, true);
            foreach (IPort port in portsFromSubBlock)
            {
                addedPorts.AddRange(AddPortInternal(port));
            }
            return addedPorts;
        }

        private List<IPort> RemoveBlockInternal(ISubBlock block)
        {
            List<IPort> removedPorts = new List<IPort>();
            ICollection<IPort> portsFromSubBlock = SystemConfiguration.GetPortsFromSubBlock(block, true);
            foreach (IPort port in portsFromSubBlock)
            {
                removedPorts.AddRange(RemovePortInternal(port));
            }
            return removedPorts;
        }

        private List<IPort> AddLinkInternal(ILink link)
        {
            List<IPort> addedPorts = new List<IPort>();
            addedPorts.AddRange(AddPortInternal(link.InnerPort));
            addedPorts.AddRange(AddPortInternal(link.OuterPort));
            return addedPorts;
        }

        private List<IPort> RemoveLinkInternal(ILink link)
        {
            List<IPort> removedPorts = new List<IPort>();
            if (OppositePortsInArrangement(link.InnerPort) <= 1)
            {
                removedPorts.AddRange(RemovePortInternal(link.InnerPort));
            }
            if (OppositePortsInArrangement(link.OuterPort) == 0)
            {
                removedPorts.AddRange(RemovePortInternal(link.OuterPort));
            }
            return removedPorts;
        }

        private List<IPort> AddPortInternal(IPort port)
        {
            List<IPort> addedPorts = new List<IPort>();
            // The result holds at most one port, and only when the port was really added.
            if (false == ports.ContainsKey(port) && systemConfiguration.IsPartOfConfiguration(port))
            {
                // Every value is true, so a TryGetValue that returns false or true tells
                // membership.
                ports[port] = true;
                addedPorts.Add(port);
            }
            return addedPorts;
        }

        private List<IPort> RemovePortInternal(IPort port)
        {
            List<IPort> removedPorts = new List<IPort>();
            // Dictionary.Remove returns false for a non-member, which leaves the result empty.
            if (ports.Remove(port))
            {
                removedPorts.Add(port);
            }
            return removedPorts;
        }

        private IPort GetOppositePort(IPort port, ILink link)
        {
            // Picks the end from the port's own IsInnerPort flag, not by comparing it with the
            // link's ends.
            if (port.IsInnerPort)
            {
                return link.OuterPort;
            }
            else
            {
                return link.InnerPort;
            }
        }

        private int OppositePortsInArrangement(IPort port)
        {
            int oppositePortsInArrangement = 0;
            foreach (ILink link in port.Links)
            {
                IPort oppositePort = GetOppositePort(port, link);
                bool isLinkInArrangement;
                // TryGetValue leaves the flag false for non-members, so only member opposite ports
                // are counted.
                ports.TryGetValue(oppositePort, out isLinkInArrangement);
                if (isLinkInArrangement)
                {
                    oppositePortsInArrangement++;
                }
            }
            return oppositePortsInArrangement;
        }

        /// <summary>
        /// True as soon as any one port of the sub-block is a member; the local ports shadows the
        /// field, which is why the field is reached through this.
        /// </summary>
        private bool Contains(ISubBlock block)
        {
            ICollection<IPort> ports = SystemConfiguration.GetPortsFromSubBlock(block, true);
            foreach (IPort port in ports)
            {
                if (this.ports.ContainsKey(port))
                {
                    return true;
                }
            }

            return false;
        }

        public override string ToString()
        {
            // Reads name without the lock; a null name prints as "Arrangement: ".
            return "Arrangement: " + name;
        }
        #region Member

        private string name;
        private IArrangementGroup parent;
        /// <summary>
        /// Guards name, Read and Write; Add and Remove use the configuration's SyncRoot instead.
        /// </summary>
        private readonly object syncRoot = new object();
        /// <summary>
        /// Used as a set of member ports; every stored value is true.
        /// </summary>
        private Dictionary<IPort, bool> ports = new Dictionary<IPort, bool>();

        private readonly SystemConfiguration systemConfiguration;
        #endregion
    }
}
