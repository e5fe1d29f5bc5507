using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Common.MessageHandler;
using torneTec.HostCoreServer.SystemConfiguration.Messages;

namespace torneTec.HostCoreServer.SystemConfiguration.Consistency
{
	#region ExternalWiring checking

	/// <summary>
	/// Follows the links between hardware buckets to judge whether the external wiring of a port
	/// mapping is complete.
	/// </summary>
	internal class Inspector : IInspector
	{
		#region public methods

		readonly ISystemConfiguration systemConfig;
		/// <summary>
		/// One bucket per BucketType; a second bucket with the same type makes Add throw in
		/// LoadBuckets.
		/// </summary>
		Dictionary<BucketType, IBucket> buckets = new Dictionary<BucketType, IBucket>(4);
		Dictionary<IBucket, ILinkCondition> clockwiseLinks = new Dictionary<IBucket, ILinkCondition>(4);
		Dictionary<IBucket, ILinkCondition> antiClockwiseLinks = new Dictionary<IBucket, ILinkCondition>(4);

		internal Inspector(ISystemConfiguration systemConfig)
		{
			this.systemConfig = systemConfig;
		}

		/// <summary>
		/// Buckets must be loaded before the links, since link loading walks the bucket keys, and
		/// the buckets are set up last, after both link directions exist.
		/// </summary>
		internal bool Init()
		{
			LoadBuckets();
			LoadAndSetLinks(true);
			LoadAndSetLinks(false);

			foreach (IBucket bucket in buckets.Values)
				bucket.Init(systemConfig);
			return true;
		}

		private void LoadBuckets()
		{
			foreach (IBucket curBucket in AssemblyLoader.CreateObjectsHavingAttribute<IBucket>(typeof(BucketAttribute)))
			{
				// Takes only the first BucketAttribute of the type.
				BucketAttribute bAtt = ((BucketAttribute[])curBucket.GetType().GetCustomAttributes(typeof(BucketAttribute), false))[0];
				buckets.Add(bAtt.BucketType, curBucket);
			}
		}

		private void LoadAndSetLinks(bool clockwise)
		{
			foreach(BucketType source in buckets.Keys)
			{
				// The target given here only picks the condition; the real target is read from the
				// attributes found on it.
				ILinkCondition curLinkCondition = AssemblyLoader.CreateObjectHavingAttribute<ILinkCondition>(
					new LinkConditionAttribute(source, BucketType.TraceController, clockwise));
				if (curLinkCondition == null)
					continue;

				// When several attributes match source and direction, the last one wins; with
				// none, no link is set for that bucket.
				BucketType? target = null;
				foreach (LinkConditionAttribute ca in (LinkConditionAttribute[])
					((ILinkCondition)curLinkCondition).GetType().GetCustomAttributes(typeof(LinkConditionAttribute), false))
				{
					if (ca.SourceBucket == source && ca.Clockwise == clockwise)
					{
						target = ca.TargetBucket;
					}
				}
				if (target != null)
				{
					if (clockwise)
						buckets[source].Clockwise = curLinkCondition;
					else
						buckets[source].Anticlockwise = curLinkCondition;
					curLinkCondition.Init(systemConfig, (BucketType)target);
				}
			}
		}
		#endregion

		#region IInspector Member
		/// <summary>
		/// Checks, if the signal chain is closed at all.
		/// </summary>
		/// <returns>True, if the signal chain is closed.</returns>
		public bool IsSignalChainClosed()
		{
			ITopologyComponent tc = (ITopologyComponent)systemConfig.GetComponent(ComponentType.LinkTraceComponent);
			ITopologyComponent psc = (ITopologyComponent)systemConfig.GetComponent(ComponentType.PlatformSetupComponent);

			// An empty file name in either component counts as an open chain.
			if (string.IsNullOrEmpty(tc.Filename) || string.IsNullOrEmpty(psc.Filename))
				return false;

			return true;
		}
		/// <summary>
		/// Gets the bucket of the corresponding bucket type
		/// </summary>
		/// <param name="bucketType">The type of the bucket.</param>
		/// <returns>The bucket found, or null.</returns>
		public IBucket GetBucket(BucketType bucketType)
		{
			IBucket myBucket;
			if (!buckets.TryGetValue(bucketType, out myBucket))
				myBucket = null;
			return myBucket;
		}

		/// <summary>
		/// Finds all INodes, which are connected to a source-bucket an will be returned in a list
		/// </summary>
		/// <param name="startSet">The <see cref="IEnumerable{INodes}">nodes</see> to start with.</param>
		/// <param name="targetBucket">The bucket to flow to.</param>
		/// <param name="clockwise">True, if clockwise</param>
		/// <returns>The start and target nodes of all found connections.</returns>
		public IEnumerable<INode> GetConnectedNodes(IEnumerable<INode> startSet, IBucket targetBucket, bool clockwise)
		{
			// SortedList needs the bucket keys to be comparable, or the Add throws.
			SortedList<IBucket, List<INode>> list = new SortedList<IBucket, List<INode>>();
			foreach (INode n in startSet)
			{
				List<INode> l;
				if (!list.TryGetValue(n.Parent, out l))
				{
					l = new List<INode>();
					list.Add(n.Parent, l);
				}
				l.Add(n);
			}

			List<NodeConnection> linkData = new List<NodeConnection>();
			foreach (IBucket b in list.Keys)
				CollectConnection(b, targetBucket, clockwise, list[b], ref linkData);

			// The dictionary removes duplicates, so a node reached from more than one connection
			// is returned only once.
			Dictionary<INode, bool> result = new Dictionary<INode, bool>();

			foreach (NodeConnection nc in linkData)
			{
				foreach (INode n in nc.TargetNodes)
					result[n] = true;
				foreach (INode n in nc.SourceNodes)
					result[n] = true;
			}

			return (result.Keys);
		}

		internal static IEnumerable<INode> CollectConnection(IBucket source, IBucket target, bool clockwise, ICollection<INode> i, ref List<NodeConnection> linkData)
		{
			List<INode> sourceConnected = new List<INode>();
			List<INode> targetConnected = new List<INode>();
			IDictionary<IBucket, ICollection<INode>> alreadyFound = new Dictionary<IBucket, ICollection<INode>>();
			// The start nodes count as already found, so the walk does not turn back into them.
			alreadyFound.Add(source, new List<INode>(i));
			// The lists are passed in swapped order against the parameter names, so
			// targetConnected here gets the source-side hits.
			if (FollowConnections(source, target, source, clockwise, i, ref targetConnected, ref sourceConnected, alreadyFound))
			{
				targetConnected.AddRange(i);

				NodeConnection nc = new NodeConnection(targetConnected, sourceConnected);

				// Do not store connection twice
				if (!linkData.Contains(nc))
					linkData.Add(nc);
			}
			return targetConnected;
		}

		private static bool FollowConnections(IBucket source, IBucket target, IBucket currentBucket, bool clockwise,
				ICollection<INode> i, ref List<INode> sourceConnected, ref List<INode> targetConnected,
				IDictionary<IBucket, ICollection<INode>> alreadyFound)
		{
			bool connected = false;
			Finder[] methods;
			// At the source only the outgoing direction is searched and at the target only the way
			// back; buckets in between are searched both ways.
			if (currentBucket == source)
				methods = new Finder[] { (clockwise ? currentBucket.Clockwise : currentBucket.Anticlockwise).FindConnectedNodes };
			else if (currentBucket == target)
				methods = new Finder[] { (clockwise ? currentBucket.Anticlockwise : currentBucket.Clockwise).FindConnectedNodes };
			else
				methods = new Finder[] { currentBucket.Anticlockwise.FindConnectedNodes, currentBucket.Clockwise.FindConnectedNodes };

			// Check, if the communication was found in both directions. The TraceController has a direct connection
			// between its input and output channels (internal loop).
			foreach (Finder method in methods)
			{
				foreach (INode port in method(i))
				{
					// A node already visited is skipped, which stops the walk from looping forever
					// on cyclic wiring.
					if (alreadyFound.ContainsKey(port.Parent) && alreadyFound[port.Parent].Contains(port))
						continue;

					if (alreadyFound.ContainsKey(port.Parent))
						alreadyFound[port.Parent].Add(port);
					else
						alreadyFound.Add(port.Parent, new List<INode>(new INode[] { port }));

					// The result is OR-ed in, so one reached end is enough to mark the whole
					// branch connected.
					connected |= FollowConnections(source, target, port.Parent, clockwise, new INode[] { port }, ref sourceConnected, ref targetConnected, alreadyFound);

					// Check, if this is the start or the target.

					if (port.Parent == target)
					{
						connected = true;
						targetConnected.Add(port);
					}
					else if (port.Parent == source)
					{
						connected = true;
						sourceConnected.Add(port);
					}
				}
			}
			return connected;
		}

		/// <summary>
		/// Checks the external wiring of a port found in a service device mapping
		/// </summary>
		/// <param name="startPort">The port, which wants to know, if the signal chain
		/// to the connected device is consistent outside torneTec hardware.</param>
		/// <param name="targetPort">The target port of the target node.</param>
		/// <param name="linkState">Information, if everything is checked and now warnings occured.</param>
		internal void CheckExternalWiring(IPort startPort, IPort targetPort, ref ICoreCompositeLinkState linkState)
		{
			IBucket proc = GetBucket(BucketType.TopologyPci), traceBus = GetBucket(BucketType.TopologyLink), trace = GetBucket(BucketType.TraceController), ds1005 = GetBucket(BucketType.Processor);

			// convert Port to INode
			INode startNode = GetNode((ICorePort)startPort);
			IEnumerable<INode> startSet = new INode[] { startNode };
			INode targetNode = GetNode((ICorePort)targetPort);
			IEnumerable<INode> targetSet = new INode[] { targetNode };

			// The TraceController input ports are now placed on the ExtLink bus.
			// Because all following processes use connection informations, we
			// have to add connected TraceController input ports
			IEnumerable<INode> start = (startNode.Parent == traceBus) ? GetConnectedNodes(startSet, trace, true) : startSet;
			IEnumerable<INode> target = (targetNode.Parent == traceBus) ? GetConnectedNodes(targetSet, trace, true) : targetSet;

			// Starts on the PCI bucket search clockwise, all others anticlockwise.
			bool clockwise = (startNode.Parent == proc);

			int found = 0;
			int expected = 0;

			foreach (INode parent in start)
			{
				if (startNode.Parent == traceBus && startNode.Equals(parent))
					continue;

				// Get the next connected port port. If a port a connected to the source port,
				// all other ports also will be connected to the target port.
				foreach (INode curTarget in target)
				{
					if (targetNode.Parent == traceBus && targetNode.Equals(curTarget))
						continue;

					// Search from the start (beginning) to the target (end)
					// The TraceController input ports are now placed on the ExtLink bus.
					// Distinguish the two cases ExtLink--ExtLink and ExtLink--TC_In
					// TC_In--ExtLink is not possible currently
					IBucket curTargetBucket = curTarget.Parent;
					// When start and target share a bucket, the search is sent to the next bucket,
					// because a bucket cannot be its own target.
					if (curTarget.Parent == parent.Parent)
					{
						if (curTarget.Parent == trace)
							curTargetBucket = ds1005;
						else if (curTarget.Parent == proc)
							curTargetBucket = trace;
					}

					IList<INode> connData = new List<INode>(GetConnectedNodes(new INode[] { parent }, curTargetBucket, clockwise));
					foreach (INode index in connData)
					{
						if (index.Equals(curTarget))
						{
							found++;
							break;
						}
					}
					expected++;
				}
			}

			// Example: 3 expected, 3 found gives a match or mismatch; 0 found is open; 2 found is
			// incomplete. Zero expected with zero found is reported as open.
			if (expected != 0 && found == expected)
			{
				IBucket targetBucket = targetNode.Parent;
				// When both ends are in the same bucket, the leftover check is aimed at the other
				// bucket.
				if (targetNode.Parent == proc && startNode.Parent == proc)
					targetBucket = traceBus;
				else if (targetNode.Parent == traceBus && startNode.Parent == traceBus)
					targetBucket = proc;

				if (CheckDisconnectedLines(startNode, targetNode, new List<INode>(GetConnectedNodes(startSet, targetBucket, clockwise))))
				{
					linkState.Combine(LinkState.NotFullyConnected, (ICoreMessageContainer)new CoreMessageContainer((BaseMessage)new MappingExtWiringMismatch()));
				}
				else
					linkState.Combine(LinkState.Connected, (ICoreMessageContainer)new CoreMessageContainer((BaseMessage)new MappingExtWiringMatch()));
			}
			else if (found == 0)
				linkState.Combine(LinkState.NotFullyConnected, (ICoreMessageContainer)new CoreMessageContainer((BaseMessage)new MappingExtWiringOpen()));
			else
				linkState.Combine(LinkState.NotFullyConnected, (ICoreMessageContainer)new CoreMessageContainer((BaseMessage)new MappingExtWiringIncomplete()));
		}

		private INode GetNode(ICorePort port)
		{
			ComponentType type = port.MainBlock.Component;
			switch (type)
			{
				case ComponentType.PlatformSetupComponent:
					IBucket pciBucket = GetBucket(BucketType.TopologyPci);
					return pciBucket.CreateNodeObject(port.GetId());
				case ComponentType.TraceBusComponent:
					IBucket traceBucket = GetBucket(BucketType.TopologyLink);
					return traceBucket.CreateNodeObject(port.GetId());
			}
			// Ports of other component types give null, and the caller then fails on Parent.
			return null;
		}

		delegate IEnumerable<INode> Finder(IEnumerable<INode> i);

		/// <summary>
		/// Removes the node and, by recursion, every node wired to it, so only lines apart from the
		/// mapped chain are left.
		/// </summary>
		private void RemoveConnectedNodes(INode i, ref ICollection<INode> connected)
		{
			if (connected.Contains(i))
			{
				connected.Remove(i);

				if (i.Parent == GetBucket(BucketType.TopologyPci))
				{
					foreach (INode j in GetBucket(BucketType.TopologyPci).Clockwise.FindConnectedNodes(new INode[] { i }))
					{
						RemoveConnectedNodes(j, ref connected);
					}
				}
				else if (i.Parent == GetBucket(BucketType.TopologyLink))
				{
					foreach (INode j in GetBucket(BucketType.TopologyLink).Anticlockwise.FindConnectedNodes(new INode[] { i }))
					{
						RemoveConnectedNodes(j, ref connected);
					}
				}
			}
		}

		private bool CheckDisconnectedLines(INode checkNode, INode target, ICollection<INode> connected)
		{
			RemoveConnectedNodes(checkNode, ref connected);
			RemoveConnectedNodes(target, ref connected);

			foreach (INode i in connected)
			{
				// A node left over that still has a link means a stray line, and that counts as a
				// mismatch.
				if (i.Parent == GetBucket(BucketType.TopologyPci) && i.Parent.Clockwise.FindConnectedNodes(new INode[] { i }).GetEnumerator().MoveNext())
					return true;

				else if (i.Parent == GetBucket(BucketType.TopologyLink) && i.Parent.Anticlockwise.FindConnectedNodes(new INode[] { i }).GetEnumerator().MoveNext())
					return true;
			}
			return false;
		}

		#endregion
	}
	#endregion

	#region NodeConnection
	/// <summary>
	/// Holds two node sets as sorted copies; equality ignores the order of the nodes.
	/// </summary>
	internal class NodeConnection
	{
		readonly List<INode> sourceNodes;
		readonly List<INode> targetNodes;

		internal NodeConnection(ICollection<INode> sources, ICollection<INode> targets)
		{
			sourceNodes = FillList(sources);
			targetNodes = FillList(targets);
		}

		public override string ToString()
		{
			string e = "";
			bool first = true;
			foreach (INode n in sourceNodes)
			{
				if (first)
					first = false;
				else
					e += " ";
				e += n.Id;
			}
			e += ";";
			first = true;
			foreach (INode n in targetNodes)
			{
				if (first)
					first = false;
				else
					e += " ";
				e += n.Id;
			}
			return e;
		}

		public override bool Equals(object obj)
		{
			NodeConnection other = obj as NodeConnection;
			return other != null
				&& CompareUnorderedList(SourceNodes, other.SourceNodes)
				&& CompareUnorderedList(TargetNodes, other.TargetNodes);
		}

		/// <summary>
		/// Hash goes by reference while Equals compares contents, so these objects do not work as
		/// hash keys; List.Contains uses only Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public ICollection<INode> SourceNodes
		{
			get
			{
				// Returns a copy, so callers cannot change the stored lists.
				return sourceNodes.ToArray();
			}
		}

		public ICollection<INode> TargetNodes
		{
			get
			{
				return targetNodes.ToArray();
			}
		}

		static List<INode> FillList(ICollection<INode> col)
		{
			List<INode> li = new List<INode>(col.Count);
			foreach (INode n in col)
				li.Add(n.Parent.CreateNodeObject(n.Id));
			li.Sort((n1, n2) => string.Compare(n1.Id, n2.Id));
			return li;
		}

		private static bool CompareUnorderedList<T>(ICollection<T> c1, ICollection<T> c2)
		{
			// Counts must match first; with duplicates inside a list this check can still accept
			// lists that differ.
			if (c1.Count == c2.Count)
			{
				foreach (T s1 in c1)
				{
					if (!c2.Contains(s1))
						return false;
				}
				return true;
			}
			return false;
		}
	}
	#endregion
}
