using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.Maestro.Utils;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.Consistency;

namespace torneTec.HostCoreServer.DeviceMapping
{
    /// <summary>
    /// DeviceMapping link condition that can be used to link different consistency system
    /// graph buckets, basically IOFunctionPort and IODevicePort.
    /// </summary>
    [LinkCondition(BucketType.IODevicePort, BucketType.IOFunctionPort, true)]
    [LinkCondition(BucketType.IOFunctionPort, BucketType.IODevicePort, false)]
    public class DeviceMappingLinkCondition : ILinkCondition
    {
        private ISystemConfiguration systemConfig;

        private BucketType targetBucketType;

        private IBucket sourceBucket;

        private IBucket targetBucket;

        private ICoreSystemConfigurationComponent deviceTopology;

        private ICoreSystemConfigurationComponent funcLib;

        /// <summary>
        /// Initializes the link condition.
        /// <para>This method is called by the inspector, after all dlls were loaded, when the component is created.</para>
        /// <para>It is guaranteed to call this method, before any other method of this link condition.</para>
        /// </summary>
        /// <param name="systemConfig">A reference to the system structure.</param>
        /// <param name="target">ProjectBucketType of the bucket that belongs to the instance</param>
        public void Init(ISystemConfiguration systemConfig, BucketType target)
        {
            // Only the two bucket types named in the LinkCondition attributes are accepted, so the
            // switch below always assigns both buckets.
            if ((target != BucketType.IODevicePort) && (target != BucketType.IOFunctionPort))
            {
                throw new ArgumentException("Invalid target bucket type");
            }
            this.systemConfig = systemConfig;
            this.targetBucketType = target;
            switch (this.targetBucketType)
            {
                case BucketType.IODevicePort:
                    // The source bucket is always the other of the two buckets, so a link can be
                    // walked from function port to device port and back.
                    this.sourceBucket = this.systemConfig.ConsistencyInspector.GetBucket(BucketType.IOFunctionPort);
                    this.targetBucket = this.systemConfig.ConsistencyInspector.GetBucket(BucketType.IODevicePort);
                    break;
                case BucketType.IOFunctionPort:
                    this.sourceBucket = this.systemConfig.ConsistencyInspector.GetBucket(BucketType.IODevicePort);
                    this.targetBucket = this.systemConfig.ConsistencyInspector.GetBucket(BucketType.IOFunctionPort);
                    break;
            }
            // The `as` casts leave these fields null when the component is not an
            // ICoreSystemConfigurationComponent, and GetSourcePort then throws
            // NullReferenceException.
            this.deviceTopology = this.systemConfig.GetComponent(ComponentType.TargetMachine) as ICoreSystemConfigurationComponent;
            this.funcLib = this.systemConfig.GetComponent(ComponentType.InterfaceSetup) as ICoreSystemConfigurationComponent;
        }

        /// <summary>
        /// Gets a value indicating whether a node can be connected to multiple nodes.
        /// </summary>
        public bool MultipleLinks
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether the link creates two new links (InnerLink, OuterLink).
        /// </summary>
        public bool TurningLink
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the target bucket of the link condition.
        /// </summary>
        public IBucket Target
        {
            get { return targetBucket; }
        }

        /// <summary>
        /// Gets the nodes that are connect to the start nodes if this condition is fulfilled (Enumerator).
        /// </summary>
        /// <param name="startingPoints">Enumeration of starting point nodes</param>
        /// <returns>List of nodes that are connect to the given starting points if this condition is fulfilled.</returns>
        public IEnumerable<INode> FindConnectedNodes(IEnumerable<INode> startingPoints)
        {
            // Duplicates are kept: a port reached over several links, or from several starting
            // nodes, is added once per link.
            List<INode> connectedNodes = new List<INode>();

            foreach (INode node in startingPoints)
            {
                // get the port of the starting node
                ICorePort port = this.GetSourcePort(node);

                // get connected target port(s)
                if (port.Links != null)
                {
                    foreach (ILink link in port.Links)
                    {
                        ICorePort connectedPort = GetConnectedPort(port, link);
                        
                        // add node of connected port to node list based on inner/outerLink
                        INode connectedNode;
                        // A connected port in another component is placed in the target bucket; a
                        // port in the same component stays in the source bucket.
                        if (port.MainBlock.Component != connectedPort.MainBlock.Component)
                        {
                            connectedNode = targetBucket.CreateNodeObject(connectedPort.GetId());
                        }
                        else
                        {
                            connectedNode = sourceBucket.CreateNodeObject(connectedPort.GetId());
                        }
                        connectedNodes.Add(connectedNode);
                    }
                }
            }

            return connectedNodes;
        }

        /// <summary>Gets the port of the node that (potentially) turns the link.</summary>
        /// <param name="node">The node against which the condition is checked.</param>
        /// <returns>The port of the given node whose link will be turned if everything is okay.</returns>
        private ICorePort GetSourcePort(INode node)
        {
            switch (this.targetBucketType)
            {
                case BucketType.IODevicePort:
                    // Reached only with the two bucket types accepted by Init, so the null default
                    // is not hit after a successful Init.
                    return this.funcLib.GetOuterPort(node.Id);
                case BucketType.IOFunctionPort:
                    return this.deviceTopology.GetInnerPort(node.Id);
                default:
                    return null;
            }            
        }

        private static ICorePort GetConnectedPort(ICorePort port, ILink link)
        {
            // Reference comparison: if the port is not the link's inner port, the inner port is
            // returned, otherwise the outer one.
            if ((object)link.InnerPort != port)
            {
                return (ICorePort)link.InnerPort;
            }
            return (ICorePort)link.OuterPort;
        }
    }
}
