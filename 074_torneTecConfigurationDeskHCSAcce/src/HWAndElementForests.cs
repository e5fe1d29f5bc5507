using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HwResourceManagement;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
	/// <summary>
	/// 	<para>
	/// 		The HWPinSignalPortForest is a <see cref = "torneTec.Common.Foundation.BasicDataStructureInterfaces.IForest{T}"/> which
	/// 		allows the user to navigate along the HW mapping.
	/// 		If you plan to navigate within a certain Dragon and its configuration
	/// 		you have to set the sC argument. Otherwise, you can leave that argument <c>null</c>.
	/// 		The Children-property is controlled by the three boolean parameters HWPinToSignalPort,
	/// 		HWPinToChannel and HWPinBridgedPins.
	/// 	</para>
	/// 	<example>
	/// 		<para>
	/// 			Navigate from pins to assigned signal ports and their channels:
	/// 		</para>
	/// 		<code>
	/// HWPinSignalPortForest target = new HWPinSignalPortForest(null);
	/// target.HWPinToChannel = true;
	///
	/// if (Context.BlockModelMappingHandler != null)
	/// {
	/// 	foreach (Block currentBlock in Context.BlockModelMappingHandler.Blocks)
	/// 	{
	/// 		if (currentBlock.IsDefined)
	/// 		{
	/// 			foreach (dynamic port in target.Children(currentBlock.CompletePin))
	/// 			{
	/// 				Console.WriteLine(port.Name);
	/// 			}
	/// 		}
	/// 	}
	/// }
	/// 		</code>
	/// 	</example>
	/// </summary>
	public class HWPinSignalPortForest<T> : ForestBase<T>
	{
		private IHwResourceManagement m_HWResourceManagement;

		/// <summary>
		///  Should the children return signal ports?
		/// </summary>
		public bool HWPinToSignalPort;

		/// <summary>
		///  Should the children return IHWChannels?
		/// </summary>
		public bool HWPinToChannel;

		/// <summary>
		///  Should the children return IPins that are bridged to the node?
		/// </summary>
		public bool HWPinBridgedPins;


        /// <summary>
        /// Initializes the instance. Here the SystemConfiguration will be set
        /// and the event handler for <see cref="IHwResourceManagement.MappingChanged"/> will be registered.
        /// </summary>
        /// <param name="sC">SystemConfiguration</param>
        public HWPinSignalPortForest(ISystemConfiguration sC)
		{
            //set HwResourceManagement object if Block Model Mapping Context is adapted
            foreach (ISystemConfiguration RelevantSystemConfiguration in DataModel.RelevantSystemConfigurations)
            {
                // The last relevant configuration with a non-null resource management is kept.
                // With no such configuration the field stays null.
                if (RelevantSystemConfiguration.HwResourceManagement != null)
                    m_HWResourceManagement = RelevantSystemConfiguration.HwResourceManagement;
            }

            if (sC != null)
            {
                // An explicit configuration always takes precedence over the one picked from the
                // relevant configurations.
                m_HWResourceManagement = sC.HwResourceManagement;
            }
            //register "MappingChanged" event
            this.ChangedWrapper.ConnectFunctor = (e) =>
			{
				// The subscription is skipped when no resource management was found. In that case
				// this forest never raises change notifications.
				if (m_HWResourceManagement != null)
				{
					m_HWResourceManagement.MappingChanged += this.MappingChangedEventHandler;
				}
			};

            //unregister "MappingChanged" event
            this.ChangedWrapper.UnConnectFunctor = (e) =>
			{
				if (m_HWResourceManagement != null)
				{
					// This detaches from the same instance that was subscribed. That holds because
					// the field is only assigned in the constructor.
					m_HWResourceManagement.MappingChanged -= this.MappingChangedEventHandler;
				}
			};
		}

		/// <summary>
		/// Returns children of node as a list of <see cref = "System.Collections.Generic.IEnumerable{T}"/>.
		/// Specified in <see cref = "Children"/> of base class
		/// <see cref = "torneTec.Common.Foundation.BasicDataStructures.Forest.BasicForest{T}"/> 
		/// </summary>
		public override System.Collections.Generic.IEnumerable<T> Children(T t)
		{
			//check initialized
			if (this.m_HWResourceManagement == null)
			{
				// Without a resource management every node is treated as having no children,
				// rather than failing.
				return new EmptyEnumerable<T>();
			}

			//just pin nodes have mapping children
			IPin pin = t as IPin;
			if (pin == null)
			{
				// Only pins are expanded. Any other node, including null, yields no children.
				return new EmptyEnumerable<T>();
			}

			// One sequence is collected per enabled flag. With all three flags false the joined
			// result is empty.
			IList<System.Collections.Generic.IEnumerable<T>> JoinIEnumeAble = new System.Collections.Generic.List<System.Collections.Generic.IEnumerable<T>>();

            //get Mapped SignalPorts
			if (HWPinToSignalPort == true)
			{
				// The result is wrapped because the resource management returns untyped sequences
				// that must be exposed as T.
				JoinIEnumeAble.Add(WrapTypelessEnumerable<T>.Create(this.m_HWResourceManagement.GetMappedSignalPorts(pin)));
			}

            //get hwChannels
			if (HWPinToChannel == true)
			{
				// GetConnectedChannels takes a collection of pins, so the single pin is wrapped in
				// a one-element list.
				System.Collections.Generic.List<IPin> tmp = new System.Collections.Generic.List<IPin>();
				tmp.Add(pin);
				JoinIEnumeAble.Add(WrapTypelessEnumerable<T>.Create(this.m_HWResourceManagement.GetConnectedChannels(tmp)));
			}

            //get bridgedPins
			if (HWPinBridgedPins == true)
			{
				JoinIEnumeAble.Add(WrapTypelessEnumerable<T>.Create(this.m_HWResourceManagement.GetBridgedPins(pin)));
			}

			// Children appear grouped in flag order: signal ports first, then channels, then
			// bridged pins.
			return new JoinEnumerables<T>(JoinIEnumeAble);
		}

        /// <summary>
        /// EventHandler for IHwResourceManagement.MappingChanged
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void MappingChangedEventHandler(object sender, HwMappingEventArgs e)
		{
			if (this.m_HWResourceManagement == null)
			{
				return;
			}

			// Only mapping changes that report affected blocks are forwarded. A null or empty
			// collection is ignored.
			ICollection<IBlock> AffectedBlocks = e.AffectedBlocks;

            // the event has to be raised only in case of blocks
            if (AffectedBlocks == null || AffectedBlocks.Count == 0)
                return;

			// Null arguments signal a general change without naming the affected nodes.
			RaiseEvent(null);
		}
	}

    /// <summary>
    ///     <para>
    ///         The HW-Requirements-Forest is a forest that can be
    ///         used to navigate from blocks to their HW requirements
    ///         represented by <see cref = "IHwRequirements"/>.
    ///     </para>
    /// </summary>
    public sealed class HWRequirementsForest<T> : ForestBase<T>
	{
        private IHwRequirements m_HwRequirements;


		/// <summary>
		/// 		<para>
		/// 			This Method provides some initializations that are
		/// 			to be done before the first real forest operation
		/// 			is executed.
		/// 		</para>
		/// 		<para>
		/// 			If you plan to navigate within a certain Dragon and its configuration
		/// 			you have to set the sC argument. Otherwise, you can leave that argument <c>null</c>.
		/// 		</para>
		/// 
		/// </summary>
		/// <param name="sC">
		/// 		<para>
		/// 			Is the System Configuration of the client for which the
		/// 			model data has to be created.
		/// 		</para>
		/// </param>
		public HWRequirementsForest(ISystemConfiguration sC)
		{
                  // As with the resource management, the last configuration with a non-null
                  // resource management wins. Configurations without one leave the previous value
                  // in place.
                  foreach (ISystemConfiguration RelevantSystemConfiguration in DataModel.RelevantSystemConfigurations)
                    {
                        IHwResourceManagement HwResourceManagement_tmp = RelevantSystemConfiguration.HwResourceManagement;
                        if (HwResourceManagement_tmp != null)
                         this.HwRequirements =  HwResourceManagement_tmp.Requirements;
                    }

                if (sC != null)
                {
                    // The value is reset first, so a given configuration without a resource
                    // management leaves the requirements null. It does not fall back to a value
                    // found in the loop above.
                    m_HwRequirements = null;
                    IHwResourceManagement helpSystemConfiguration = sC.HwResourceManagement;

                    if (helpSystemConfiguration != null)
                    {
                        HwRequirements = helpSystemConfiguration.Requirements;
                    }
                }
            this.ChangedWrapper.ConnectFunctor = (e) =>
			{
				// The handler is attached to whatever HwRequirements holds at connect time.
				// Assigning the property afterwards does not move the subscription.
				if (HwRequirements != null)
				{
					HwRequirements.RequirementsChanged += this.RequirementsChangedEventHandler;
				}
			};

			this.ChangedWrapper.UnConnectFunctor = (e) =>
			{
				if (HwRequirements != null)
				{
						HwRequirements.RequirementsChanged -= this.RequirementsChangedEventHandler;
				}
			};
		}

		/// <summary>
		/// 		<para>
		/// 			Helper-methode for getting the children of a given
		/// 			object. This is necessary due the data-binding against TreeView-Controls.
		/// 		</para>
		/// </summary>
		public override IEnumerable<T> Children(T t)
		{
            IBlock block = t as IBlock;
            if (block != null && this.m_HwRequirements != null)
            {
                // Each block is expanded to the requirements reported for it. Non-block nodes get
                // no children.
                return WrapTypelessEnumerable<T>.Create(this.m_HwRequirements.GetHwRequirements(block));
            }
            else
            {
                return new EmptyEnumerable<T>();
            }
		}

		private void RequirementsChangedEventHandler(object sender, HwRequirementsEventArgs e)
		{
            // Only the affected blocks are reported as having changed children, so listeners can
            // refresh just those subtrees.
            ForestChangedEventArgs<T> ca = SimpleForestChangedEventArgs<T>.CreateChildrenChanged(WrapTypelessEnumerable<T>.Create(e.AffectedBlocks));

			RaiseEvent(ca);
		}

        /// <summary>
        /// The HwRequirements
        /// </summary>
        public IHwRequirements HwRequirements
        {
            get { return m_HwRequirements; }
            set { m_HwRequirements = value; }
        }
    }

	/// <summary>
	/// 	<para>
	/// 		The HWResourceForest is a (collapsed) forest that can be
    /// 		used to navigate along the full HW resource tree represented
    /// 		by <see cref="IHwResourceManagement" />.
	/// 	</para>
	/// </summary>
	public class HWResourceForest<T> : StoreTopNodesEnumerableForestBase<T>, IForest<T>
    {
        private bool m_IncludeAbstractRequirementTree;
        private bool m_IncludeConcreteRequirementTree;
        /// <summary>
        /// Flag for including the abstract requirement tree.
        /// </summary>
        public bool IncludeAbstractRequirementTree
        {
            get { return m_IncludeAbstractRequirementTree; }
            set { m_IncludeAbstractRequirementTree = value; }
        }

        /// <summary>
        /// Flag for including the concrete requirement tree.
        /// </summary>
        public bool IncludeConcreteRequirementTree
        {
            get { return m_IncludeConcreteRequirementTree; }
            set{ m_IncludeConcreteRequirementTree = value; }
        }

        /// <summary>
        /// Returns children of a resource requirement node as a list of <see cref = "System.Collections.Generic.IEnumerable{T}"/>.
        /// Specified in <see cref = "Children"/> of base class
        /// <see cref = "torneTec.Common.Foundation.BasicDataStructures.Forest.BasicForest{T}"/> 
        /// </summary>
        public override IEnumerable<T> Children(T t)
        {
            var enumerables = new List<System.Collections.Generic.IEnumerable<T>>();

            // The provider and requirement checks are independent, not else-branches. A node
            // matching both would contribute all four sequences.
            ResourceProvider resourceProvider = t as ResourceProvider;
            if (resourceProvider != null)
            {
                // Subunits are listed before atomic resources. The same order applies to subgroups
                // and atomics below.
                enumerables.Add(WrapTypelessEnumerable<T>.Create(resourceProvider.Subunits));
                enumerables.Add(WrapTypelessEnumerable<T>.Create(resourceProvider.AtomicResources));
            }

            ResourceRequirement requirement = t as ResourceRequirement;
            if (requirement != null)
            {
                enumerables.Add(WrapTypelessEnumerable<T>.Create(requirement.Subgroups));
                enumerables.Add(WrapTypelessEnumerable<T>.Create(requirement.Atomics));
            }

            // When the node matches neither type, the list is empty and the node has no children.
            return JoinEnumerables<T>.Create(enumerables);
        }

        /// <summary>
        /// Returns whether the given resource or resource requirement node has no children.
        /// Specified in <see cref = "IsLeaf"/> of base class
        /// <see cref = "torneTec.Common.Foundation.BasicDataStructures.Forest.BasicForest{T}"/> 
        /// </summary>
        public override bool IsLeaf(T t)
        {
            // This builds the full child sequence and only tests for a first element. Any cost of
            // Children is paid on every leaf check.
            return !Children(t).GetEnumerator().MoveNext();
        }
	}

    /// <summary>
    /// Class that provides specific navigation for navigating outgoing from an <code>IConsistentElement</code>.
    /// </summary>
    public class IConsistentElementForest<T> : StoreTopNodesEnumerableForestBase<T>, IForest<T>
    {
        /// <summary>
        /// Returns the children of an Consistent Element.
        /// <list type="">
        /// <item>
        /// <description>If the node is an <see cref="ISubBlock"/> the <see cref="ISubBlock.ConfigData"/> will be returned as children.</description>
        /// </item><item>
        /// <description>If the node is an <see cref="ITreeItem"/> the <see cref="ITreeItem.Properties"/> will be returned as children.</description>
        /// </item><item>
        /// <description>If the node is an <see cref="IPort"/> the <see cref="IPort.Properties"/> will be returned as children.</description>
        /// </item><item>
        /// <description>If the node is an <see cref="IConsistentNode"/> the collection of <see cref="IConsistentElement"/>s will be returned as children.</description>
        /// </item>
        /// </list>
        /// </summary>
        public override IEnumerable<T> Children(T t)
        {
            // A list is returned in every case, never null, so callers can always enumerate the
            // result.
            List<T> enumerable = new List<T>();

            // handle subblocks
            ISubBlock subblock = t as ISubBlock;
            // The checks run in a fixed order and the first match wins. A subblock with null
            // ConfigData falls through to the later checks.
            if (subblock != null && subblock.ConfigData != null)
            {
                // The configuration data is returned as one child, not expanded here. Its own
                // contents come from a later Children call.
                enumerable.Add((T)(object)subblock.ConfigData);
                return enumerable;
            }

            // tree item
            ITreeItem treeitem = t as ITreeItem;
            // A tree item whose Properties is null falls through to the port and node checks.
            if (treeitem != null && treeitem.Properties != null)
            {
                enumerable.Add((T)(object)treeitem.Properties);
                return enumerable;
            }

            // ioitem
            IPort port = t as IPort;
            // As with tree items, only a non-null Properties object becomes the single child.
            if (port != null && port.Properties != null)
            {
                enumerable.Add((T)(object)port.Properties);
                return enumerable;
            }

            // nodes
            IConsistentNode node = t as IConsistentNode;
            if (node != null)
            {
                // A consistent node is expanded to all of its elements in enumeration order.
                foreach (IConsistentElement entry in node)
                {
                    // This is a direct cast, so an element not convertible to T throws
                    // InvalidCastException.
                    enumerable.Add((T)entry);
                }
                return enumerable;
            }

            // Unmatched nodes, including subblocks, tree items and ports whose data is null, end
            // up here as leaves.
            return enumerable;
        }

        /// <summary>
        /// Returns whether the given node has no children.
        /// Specified in <see cref = "IsLeaf"/> of base class
        /// <see cref = "torneTec.Common.Foundation.BasicDataStructures.Forest.BasicForest{T}"/> 
        /// </summary>
        public override bool IsLeaf(T t)
        {
            return !Children(t).GetEnumerator().MoveNext();
        }
    }

    /// <summary>
    /// Class that provides specific navigation for navigating outgoing from an <code>INamedValuesContainer</code>.
    /// </summary>
    public class INamedValueForest<T> : StoreTopNodesEnumerableForestBase<T>
    {
        /// <summary>
        /// Returns the children of an <code>INamedValueContainer</code>.
        /// <list type="">
        /// <item>
        /// <description>If the node is an <see cref="AtomicResource"/> the <see cref="AtomicResource.Properties"/> will be returned as children.</description>
        /// </item>
        /// <item>
        /// <description>If the node is an <see cref="AtomicResourceRequirement"/> the <see cref="AtomicResourceRequirement.RequiredProperties"/> will be returned as children.</description>
        /// </item>
        /// </list>
        /// </summary>
        public override IEnumerable<T> Children(T t)
        {
            // handle atomic resources
            AtomicResource atomic = t as AtomicResource;
            if (atomic != null)
            {
                // Atomic resources expose their properties as children. This check comes first, so
                // an object matching both types is treated as a resource.
                return WrapTypelessEnumerable<T>.Create(atomic.Properties);
            }

            // handle requirements
            AtomicResourceRequirement requirement = t as AtomicResourceRequirement;
            if (requirement != null)
            {
                return WrapTypelessEnumerable<T>.Create(requirement.RequiredProperties);
            }

            // Any other node, including null, has no named-value children.
            return new EmptyEnumerable<T>();
        }
    }

}
