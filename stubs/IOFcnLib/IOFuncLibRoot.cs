// Stand-in for the I/O function library component of the system configuration (torneTec.Hcs.IOFcnLib), which 053 creates
// by type name for a "BDH" application. Its function library is not in this code base: it holds the functions (element
// classes) given to it and the function blocks made of them, whose ports are SignalPorts (see
// stubs/SystemConfigurationComponents). As the configuration's hardware resource management it asks one hardware channel
// for each outer signal port of a function block and hands the assignments on to the resource manager of 020, whose
// resources are the channels of the hardware component.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer.HwResourceManagement;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.Consistency;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;
using torneTec.HostCoreServer.SystemConfigurationComponents;

namespace torneTec.HostCoreServer.IOFunctionLibrary
{
    /// <summary>The I/O function library: function blocks (BlockType Function) and the assignment of hardware channels to them.</summary>
    public class IOFuncLibRoot : ConfigurationComponent, IHwResourceManagement, IHwRequirements
    {
        private readonly ResourceManager resources = new ResourceManager();
        private readonly Dictionary<string, ChannelRequest> requests = new Dictionary<string, ChannelRequest>();
        private readonly Dictionary<Block, ResourceRequirement> requirements = new Dictionary<Block, ResourceRequirement>();

        public IOFuncLibRoot(ISystemConfiguration systemConfiguration)
            : base(systemConfiguration, ComponentType.FunctionLibrary, "I/O Function Library", BlockType.Function)
        {
            resources.MappingChanged += (sender, e) => OnMappingChanged(e.AddedAssignments.Values.Concat(e.RemovedAssignments.Values));
        }

        protected override Port CreatePort(Block block, PortDefinition definition) { return new SignalPort(block, definition); }

        /// <summary>A function block requests a channel for each of its outer ports; a deleted block's channels are released.</summary>
        protected override void OnBlockChanged(Block block, bool created)
        {
            if (created)
            {
                ResourceRequirement requirement = new ResourceRequirement(block.Id);
                foreach (Port port in block.OuterPorts)
                {
                    ChannelRequest request = new ChannelRequest(port, requirement);
                    requests.Add(request.Id, request);
                }
                requirements.Add(block, requirement);
            }
            else
            {
                ReleaseChannels(GetHwRequirements(block));
                foreach (IChannelRequest request in GetHwRequirements(block))
                    requests.Remove(request.Id);
                requirements.Remove(block);
            }
            EventHandler<HwRequirementsEventArgs> handler = RequirementsChanged;
            if (handler != null)
                handler(this, new HwRequirementsEventArgs(block));
        }

        private void OnMappingChanged(IEnumerable<string> requirementIds)
        {
            EventHandler<HwMappingEventArgs> handler = MappingChanged;
            if (handler != null)
                handler(this, new HwMappingEventArgs(requirementIds.Where(requests.ContainsKey).Select(id => requests[id].Block).Distinct()));
        }

        /// <summary>The hardware component's channels, which are the resource manager's resources (by channel id).</summary>
        private IList<ITreeItem> Channels()
        {
            IHwConfigurationComponent hardware = systemConfiguration.GetComponent(ComponentType.HardwareTopology) as IHwConfigurationComponent;
            List<ITreeItem> channels = hardware == null ? new List<ITreeItem>() : hardware.AllChannels.OfType<ITreeItem>().ToList();
            ResourceProvider provider = new ResourceProvider(hardware == null ? "Hardware" : hardware.Name);
            foreach (ITreeItem channel in channels)
                provider.AddAtomicResource(new AtomicResource(channel.Name) { Id = ((IChannel)channel).Id });
            resources.Provider = provider;
            return channels;
        }

        private ITreeItem Channel(string id)
        {
            return id == null ? null : Channels().FirstOrDefault(c => ((IChannel)c).Id == id);
        }

        private static AtomicResourceRequirement Requirement(IChannelRequest demand) { return ((ChannelRequest)demand).Requirement; }

        #region IHwRequirements

        public IHwRequirements Requirements { get { return this; } }

        public ICollection<IChannelRequest> GetHwRequirements(IBlock functionBlock)
        {
            return requests.Values.Where(r => r.Block == functionBlock).ToList<IChannelRequest>();
        }

        public IBlock GetOwningBlock(IChannelRequest request) { return ((ChannelRequest)request).Block; }

        public event EventHandler<HwRequirementsEventArgs> RequirementsChanged;

        #endregion

        #region IHwResourceManagement

        public ICollection<ITreeItem> AllChannels { get { return Channels(); } }

        public ICollection<IChannel> GetConnectedChannels(IEnumerable<IPin> pins)
        {
            return Channels().Cast<IChannel>().Where(c => c.Pins.Intersect(pins).Any()).ToList();
        }

        public ICollection<ITreeItem> GetAvailableChannels(IChannelRequest demand)
        {
            IList<ITreeItem> channels = Channels();
            return resources.GetAvailableResources(Requirement(demand)).Select(r => channels.First(c => ((IChannel)c).Id == r.Id)).ToList();
        }

        public ICollection<ITreeItem> GetFreeChannels()
        {
            return Channels().Where(c => resources.GetMappedRequirementId(((IChannel)c).Id) == null).ToList();
        }

        public HwMappingState GetMappingState(IChannelRequest demand)
        {
            Channels();
            return (HwMappingState)Enum.Parse(typeof(HwMappingState), resources.GetMappingState(Requirement(demand)).ToString());
        }

        public ITreeItem GetMappedChannel(IChannelRequest demand) { return Channel(resources.GetMappedResourceId(demand.Id)); }

        public IChannelRequest GetMappedRequest(ITreeItem channel)
        {
            string id = channel is IChannel ? resources.GetMappedRequirementId(((IChannel)channel).Id) : null;
            return id != null && requests.ContainsKey(id) ? requests[id] : null;
        }

        /// <summary>The channel fits the demand when it is free for it and matches it; a matching channel used by another
        /// request is a conflict.</summary>
        public IHwCompatibility CheckCompatibility(ITreeItem channel, IChannelRequest demand)
        {
            Channels();
            AtomicResource resource = resources.Provider.FindAtomic(((IChannel)channel).Id, true);
            HwCompatibiltiyCategory category = resources.GetAvailableResources(Requirement(demand), new[] { resource }).Count > 0 ? HwCompatibiltiyCategory.Ok
                : ResourceManager.IsMatching(resource, Requirement(demand)) ? HwCompatibiltiyCategory.Conflict : HwCompatibiltiyCategory.Incompatible;
            return new Compatibility(category, !resources.CheckMappingConstraints(resource, Requirement(demand)));
        }

        /// <summary>The hardware item's channels take the function block's requests when each finds a free one among them.</summary>
        public IHwCompatibility CheckForAutomaticAssignment(IBlock functionBlock, ITreeItem hwTopologyItem)
        {
            List<ITreeItem> channels = new List<ITreeItem>();
            Collect(hwTopologyItem, channels);
            Channels();
            List<AtomicResource> candidates = channels.Select(c => resources.Provider.FindAtomic(((IChannel)c).Id, true)).Where(r => r != null).ToList();
            bool fits = GetHwRequirements(functionBlock).All(r => resources.GetAvailableResources(Requirement(r), candidates).Count > 0);
            return new Compatibility(fits ? HwCompatibiltiyCategory.Ok : HwCompatibiltiyCategory.Incompatible, false);
        }

        private static void Collect(ITreeItem item, List<ITreeItem> channels)
        {
            if (item is IChannel)
                channels.Add(item);
            else if (item.SubTreeItems != null)
                foreach (ITreeItem sub in item.SubTreeItems.OfType<ITreeItem>())
                    Collect(sub, channels);
        }

        /// <summary>The pins of the channel assigned to the signal port's request.</summary>
        public ICollection<IPin> GetMappedConnectorPins(IPort port)
        {
            ChannelRequest request;
            ITreeItem channel = requests.TryGetValue(((ICorePort)port).GetId(), out request) ? GetMappedChannel(request) : null;
            return channel == null ? new List<IPin>() : ((IChannel)channel).Pins;
        }

        /// <summary>The signal ports whose requests have the channels of the pin.</summary>
        public ICollection<IPort> GetMappedSignalPorts(IPin connectorPin)
        {
            return GetConnectedChannels(new[] { connectorPin }).Select(c => GetMappedRequest((ITreeItem)c)).Where(r => r != null).Select(r => (IPort)((ChannelRequest)r).Port).ToList();
        }

        /// <summary>No bridges between pins are known to the stand-in.</summary>
        public ICollection<IPin> GetBridgedPins(IPin connectorPin) { return new List<IPin>(); }

        public void ClearMapping() { resources.ClearMapping(); }

        public void AssignChannel(ITreeItem channel, IChannelRequest demand)
        {
            Channels();
            resources.AssignResource(((IChannel)channel).Id, demand.Id);
        }

        public void ReleaseChannel(ITreeItem channel) { resources.ReleaseById(((IChannel)channel).Id); }

        public void ReleaseChannel(IChannelRequest user) { resources.ReleaseById(user.Id); }

        public void ReleaseChannels(IEnumerable<ITreeItem> channels)
        {
            foreach (ITreeItem channel in channels.ToList())
                ReleaseChannel(channel);
        }

        public void ReleaseChannels(IEnumerable<IChannelRequest> users)
        {
            foreach (IChannelRequest user in users.ToList())
                ReleaseChannel(user);
        }

        public bool AssignToFirstAvailable(IChannelRequest demand)
        {
            Channels();
            return resources.AssignToFirstAvailable(Requirement(demand));
        }

        /// <summary>Each unassigned demand gets the first free matching channel of the selection; without partial mapping,
        /// the assignments made are taken back unless every demand got one.</summary>
        public bool AssignAutomatically(IEnumerable<IChannelRequest> demand, IEnumerable<ITreeItem> channelSelection, bool allowPartialMapping)
        {
            Channels();
            List<AtomicResource> candidates = channelSelection.OfType<IChannel>().Select(c => resources.Provider.FindAtomic(c.Id, true)).Where(r => r != null).ToList();
            List<IChannelRequest> assigned = new List<IChannelRequest>();
            bool all = true;
            foreach (IChannelRequest request in demand.Where(r => resources.GetMappedResourceId(r.Id) == null))
            {
                AtomicResource free = resources.GetAvailableResources(Requirement(request), candidates).FirstOrDefault();
                if (free == null)
                {
                    all = false;
                    continue;
                }
                resources.AssignResource(free, Requirement(request));
                assigned.Add(request);
            }
            if (!all && !allowPartialMapping)
                ReleaseChannels(assigned);
            return all;
        }

        public event EventHandler<HwMappingEventArgs> MappingChanged;

        #endregion

        /// <summary>Writes the function blocks and the channel assignments.</summary>
        public override void Write(ICoreSerializeNode node)
        {
            base.Write(node);
            resources.SaveMapping(node.Nodes.Create("Mapping"));
        }

        public override void Read(ICoreSerializeNode node)
        {
            base.Read(node);
            if (node.Nodes.Count > 2)
                resources.LoadMapping(node.Nodes.Item(2));
        }

        private class Compatibility : IHwCompatibility
        {
            public Compatibility(HwCompatibiltiyCategory category, bool constraintsViolated)
            {
                Category = category;
                MappingConstraintsViolated = constraintsViolated;
            }

            public HwCompatibiltiyCategory Category { get; private set; }
            public bool MappingConstraintsViolated { get; private set; }
            public ExternalWiringState WiringState { get { return ExternalWiringState.None; } }
            public ICollection<string> ConflictingProperties { get { return new string[0]; } }
        }
    }

    /// <summary>A port of a function block; the link manager's device-mapping extensions (053) are registered for it.</summary>
    public class SignalPort : Port
    {
        public SignalPort(Block block, PortDefinition definition) : base(block, definition) { }
    }

    /// <summary>The hardware channel that a function block's outer signal port asks for: a requirement of 020 with the port's id.</summary>
    public class ChannelRequest : IChannelRequest
    {
        public ChannelRequest(Port port, ResourceRequirement owner)
        {
            Port = port;
            Requirement = new AtomicResourceRequirement(port.Name) { Id = port.GetId() };
            owner.AddAtomicResourceRequirement(Requirement);
        }

        public Port Port { get; private set; }
        public IBlock Block { get { return Port.MainBlock; } }
        public AtomicResourceRequirement Requirement { get; private set; }
        public string Id { get { return Requirement.Id; } }
        public string SignalName { get { return Port.Name; } }
        public string Role { get { return PinRoles.Signal; } }
        public string Name { get { return Port.Name; } }
        public bool IsObsolete { get { return false; } }
        public override string ToString() { return Block.Name + "/" + Name; }
    }

    /// <summary>The inspector's node set of the function blocks' signal ports (ids of SignalPorts).</summary>
    [Bucket(BucketType.SignalPorts)]
    public class SignalPortBucket : Bucket
    {
        public SignalPortBucket() : base(BucketType.SignalPorts) { }
    }

    /// <summary>The channel assignment between signal ports and the hardware's connector pins, both ways: a signal port is
    /// connected to the pins of the channel assigned to it.</summary>
    [LinkCondition(BucketType.SignalPorts, BucketType.ConnectorPins, true)]
    [LinkCondition(BucketType.ConnectorPins, BucketType.SignalPorts, false)]
    public class ChannelAssignmentLinkCondition : LinkCondition
    {
        protected override IEnumerable<string> ConnectedIds(string id)
        {
            IHwResourceManagement assignment = SystemConfiguration.HwResourceManagement;
            if (TargetType == BucketType.ConnectorPins)
            {
                IPort port = ((ICoreSystemConfigurationComponent)SystemConfiguration.GetComponent(ComponentType.FunctionLibrary)).GetOuterPort(id);
                return port == null ? new string[0] : assignment.GetMappedConnectorPins(port).Select(p => p.Id);
            }
            IPin pin = assignment.AllChannels.OfType<IChannel>().SelectMany(c => c.Pins).FirstOrDefault(p => p.Id == id);
            return pin == null ? new string[0] : assignment.GetMappedSignalPorts(pin).Select(p => ((ICorePort)p).GetId());
        }
    }
}
