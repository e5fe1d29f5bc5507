// Stand-in: the common part of the consistency inspector's node sets (buckets) and link conditions that the components of
// a "BDH" application (see Elements.cs) give the inspector of the system configuration (053). It finds them by their
// [Bucket] and [LinkCondition] attributes; the buckets form a ring (device ports -> signal ports -> connector pins -> device
// ports, clockwise), each link condition follows one edge of it.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.Consistency;

namespace torneTec.HostCoreServer.SystemConfigurationComponents
{
    /// <summary>A node set: one node for each id of its kind of element (a port or pin id), made when asked for.</summary>
    public abstract class Bucket : IBucket, IComparable
    {
        private readonly Dictionary<string, INode> nodes = new Dictionary<string, INode>();
        private readonly BucketType bucketType;

        protected Bucket(BucketType bucketType)
        {
            this.bucketType = bucketType;
        }

        public void Init(ISystemConfiguration systemConfig) { }

        public ILinkCondition Clockwise { get; set; }

        public ILinkCondition Anticlockwise { get; set; }

        public ICollection<INode> Nodes { get { return nodes.Values; } }

        public INode CreateNodeObject(string id)
        {
            INode node;
            if (!nodes.TryGetValue(id, out node))
                nodes[id] = node = new Node(id, this);
            return node;
        }

        /// <summary>Buckets are ordered by their type.</summary>
        public int CompareTo(object obj) { return bucketType.CompareTo(((Bucket)obj).bucketType); }

        public override string ToString() { return bucketType.ToString(); }

        private class Node : INode
        {
            public Node(string id, IBucket parent)
            {
                Id = id;
                Parent = parent;
            }

            public string Id { get; private set; }
            public IBucket Parent { get; private set; }
            public override string ToString() { return Parent + ":" + Id; }
        }
    }

    /// <summary>A link condition: the nodes of its target bucket that the nodes of its source bucket are connected to.</summary>
    public abstract class LinkCondition : ILinkCondition
    {
        protected ISystemConfiguration SystemConfiguration { get; private set; }

        protected BucketType TargetType { get; private set; }

        public void Init(ISystemConfiguration systemConfig, BucketType target)
        {
            SystemConfiguration = systemConfig;
            TargetType = target;
            Target = systemConfig.ConsistencyInspector.GetBucket(target);
        }

        public IBucket Target { get; private set; }

        public bool MultipleLinks { get { return true; } }

        public bool TurningLink { get { return false; } }

        public IEnumerable<INode> FindConnectedNodes(IEnumerable<INode> startingPoints)
        {
            return startingPoints.SelectMany(node => ConnectedIds(node.Id)).Select(id => Target.CreateNodeObject(id)).ToList();
        }

        /// <summary>The ids of the elements of the target bucket that the element of the id is connected to.</summary>
        protected abstract IEnumerable<string> ConnectedIds(string id);
    }
}
