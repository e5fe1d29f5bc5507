using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.DataAccessService;
using torneTec.HostCoreServer.HwResourceManagement;
using torneTec.HostCoreServer.SystemConfiguration;
using System;
using System.Collections.Generic;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{

    /// <summary>
    /// Base class for forests that store their top nodes.
    /// </summary>
    public class ForestBase<T> : StoreTopNodesEnumerableForestBase<T>
    {
        #region Ctor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ForestBase()
            : base()
        {
        }
        #endregion
    }

    /// <summary>
    /// Produces forests for HCS specific objects.
    /// The class itself contains default implementations for creation of
    /// standard forests already defined in the HCS. If an implementor is set,
    /// the creation is delegated to its instance methods.
    /// </summary>
    public class ForestCreator : DisposableBase
    {
        #region Static properties.
        /// <summary>
        /// Member used in Implementor property.
        /// </summary>
        private static ForestCreator m_Implementor;

        /// <summary>
        /// Gets or sets the implementation of ForestCreator
        /// </summary>
        public static ForestCreator Implementor
        {
            get
            {
                return m_Implementor;
            }

            set
            {
                // The implementor is one static value for the whole process; every static factory
                // below that checks it hands creation to this instance.
                m_Implementor = value;
            }
        }
        #endregion

        #region Static methods.

        #region Block - Subblock Hierarchy.

        /// <summary>
        /// Creates a block Subblock hierarchy forest.
        /// Children: IBlock(s) to IBlock(s).
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="sC">System Configuration.</param>
        /// <param name="sCC">System Configuration Component</param>
        /// <returns>The forest (Pre:false).</returns>
        public static IForest<T> BlockSubBlockHierarchy<T>(ISystemConfiguration sC, ISystemConfigurationComponent sCC)
        {
            // The defaults are top nodes on, non-config top nodes off, tree-item blocks off and
            // only-main-block off.
            return ForestCreator.BlockSubBlockHierarchy<T>(sC, sCC, true, false, false, false);
        }
        /// <summary>
        /// Creates a block Subblock hierarchy forest.
        /// Children: IBlock(s) to IBlock(s).
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="sC">System Configuration.</param>
        /// <param name="sCC">System Configuration Component</param>
        /// <param name="withTopNodes">Specify whether the forest should have top nodes.</param>
        /// <param name="nonConfigTopNodes">Specify whether the forest should have nonconfig top nodes.</param>
        /// <param name="withITreeItemBlocks">Specify whether to take ITreeItems into account.</param>
        /// <param name="onlyMainBlock">Specifies whether the given ISystemConfigurationComponent is a top node.</param>
        /// <returns>The forest (Pre:false).</returns>
        /// <remarks>The parameter nonConfigTopNodes is only considered for instances of
        /// IApplication, INonPlatformController if the blocks are not created
        /// in the system configuration sC.</remarks>
        public static IForest<T> BlockSubBlockHierarchy<T>(ISystemConfiguration sC, ISystemConfigurationComponent sCC, bool withTopNodes,
            bool nonConfigTopNodes, bool withITreeItemBlocks, bool onlyMainBlock)
        {
            if (ForestCreator.Implementor != null)
            {
                // Creation is handed to the implementor's instance method.
                return ForestCreator.Implementor.BlockSubBlockHierarchyMethod<T>(sC, sCC, withTopNodes, nonConfigTopNodes, withITreeItemBlocks, onlyMainBlock);
            }
            return CreateBlockSubBlockHierarchy<T>(sC, sCC, withTopNodes, nonConfigTopNodes, withITreeItemBlocks, onlyMainBlock);
        }

        /// <summary>
        /// Builds the default block Subblock hierarchy forest without consulting the implementor.
        /// </summary>
        private static IForest<T> CreateBlockSubBlockHierarchy<T>(ISystemConfiguration sC, ISystemConfigurationComponent sCC, bool withTopNodes,
            bool nonConfigTopNodes, bool withITreeItemBlocks, bool onlyMainBlock)
        {
            ISubBlockForest<T> result = ForestCreator.BlockSubBlockHierarchy<T>(sCC, sC);

            result.OnlyMainBlock = onlyMainBlock;

            result.WithITreeItemBlocks = withITreeItemBlocks;

            // nonConfigTopNodes takes precedence; withTopNodes is then ignored and the top nodes
            // come from the existing blocks of the component's tree items.
            if (nonConfigTopNodes)
            {
                List<object> tops = new List<object>();
                foreach (object treeRoot in sCC.TreeRoots)
                {
                    // Tree roots that are not ITreeItem add no top nodes; if none are, the forest
                    // gets an empty top node list.
                    ITreeItem treeItem = treeRoot as ITreeItem;

                    if (treeItem != null)
                    {
                        tops.AddRange(WrapTypelessEnumerable<object>.Create(treeItem.ExistingBlocks));
                    }
                }

                result.SetTopNodes(tops);
            }
            else
            {
                if (withTopNodes)
                {
                    // With both flags false no top nodes are set, so the forest keeps whatever top
                    // nodes the ISubBlockForest constructor gives it.
                    result.SetTopNodes(sC.GetBlockCollection(sCC));
                }
            }
            return result;
        }

        /// <summary>
        /// Instance counterpart of the block Subblock hierarchy creation.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="sC">System Configuration.</param>
        /// <param name="sCC">System Configuration Component</param>
        /// <param name="withTopNodes">Specify whether the forest should have top nodes.</param>
        /// <param name="nonConfigTopNodes">Specify whether the forest should have nonconfig top nodes.</param>
        /// <param name="withITreeItemBlocks">Specify whether to take ITreeItems into account.</param>
        /// <param name="onlyMainBlock">Specifies whether the given ISystemConfigurationComponent is a top node.</param>
        /// <returns>The forest.</returns>
        public IForest<T> BlockSubBlockHierarchyMethod<T>(ISystemConfiguration sC, ISystemConfigurationComponent sCC, bool withTopNodes,
            bool nonConfigTopNodes, bool withITreeItemBlocks, bool onlyMainBlock)
        {
            return CreateBlockSubBlockHierarchy<T>(sC, sCC, withTopNodes, nonConfigTopNodes, withITreeItemBlocks, onlyMainBlock);
        }

        /// <summary>
        /// Creates a block Subblock hierarchy forest.
        /// Children: IBlock(s) to IBlock(s).
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="sC">System Configuration.</param>
        /// <param name="sCC">System Configuration Component</param>
        /// <param name="innerPorts">Specify inner port filtering.</param>
        /// <param name="outerPorts">Specify outer port filtering,.</param>
        /// <returns>The forest (Pre:false).</returns>
        public static IForest<T> BlockSubBlockPortHierarchy<T>(ISystemConfiguration sC, ISystemConfigurationComponent sCC, bool innerPorts, bool outerPorts)
        {
            return BlockSubBlockPortHierarchy<T>(sC, sCC, innerPorts, outerPorts, true, false, false);
        }
        /// <summary>
        /// Creates a block Subblock hierarchy forest.
        /// Children: IBlock(s) to IBlock and IConnector on the ports that are connected to. 
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="sC">System Configuration.</param>
        /// <param name="sCC">System Configuration Component</param>
        /// <param name="innerPorts">Specify inner port filtering.</param>
        /// <param name="outerPorts">Specify outer port filtering,.</param>
        /// <param name="withTopNodes">Specify whether the forest should have top nodes.</param>
        /// <param name="nonConfigTopNodes">Specify whether the forest should have nonconfig top nodes.</param>
        /// <param name="withITreeItemBlocks">Specify whether to take ITreeItems into account.</param>
        /// <returns>The forest (Pre:false).</returns>
        /// <remarks>The parameter nonConfigTopNodes is only considered for instances of
        /// IApplication, INonPlatformController if the blocks are not created
        /// in the system configuration sC.</remarks>
        public static IForest<T> BlockSubBlockPortHierarchy<T>(ISystemConfiguration sC, ISystemConfigurationComponent sCC, bool innerPorts, bool outerPorts, bool withTopNodes,
            bool nonConfigTopNodes, bool withITreeItemBlocks)
        {
            if (ForestCreator.Implementor != null)
            {
                // True is passed for withTopNodes in place of the caller's value, so through an
                // implementor top nodes are always requested.
                return ForestCreator.Implementor.BlockSubBlockPortHierarchyMethod<T>(sC, sCC, innerPorts, outerPorts, true, nonConfigTopNodes, withITreeItemBlocks);
            }
            return CreateBlockSubBlockPortHierarchy<T>(sC, sCC, innerPorts, outerPorts, withTopNodes, nonConfigTopNodes, withITreeItemBlocks);
        }

        /// <summary>
        /// Builds the default block Subblock port hierarchy forest without consulting the implementor.
        /// </summary>
        private static IForest<T> CreateBlockSubBlockPortHierarchy<T>(ISystemConfiguration sC, ISystemConfigurationComponent sCC, bool innerPorts, bool outerPorts, bool withTopNodes,
            bool nonConfigTopNodes, bool withITreeItemBlocks)
        {
            // Unlike BlockSubBlockHierarchy, OnlyMainBlock is not set here, so it keeps the
            // forest's default.
            ISubBlockForest<T> result = ForestCreator.BlockSubBlockHierarchy<T>(sCC, sC);

            result.WithITreeItemBlocks = withITreeItemBlocks;

            result.InnerPorts = innerPorts;
            result.OuterPorts = outerPorts;
            if (nonConfigTopNodes)
            {
                List<object> tops = new List<object>();
                foreach (object treeRoot in sCC.TreeRoots)
                {
                    ITreeItem treeItem = treeRoot as ITreeItem;

                    if (treeItem != null)
                    {
                        tops.AddRange(WrapTypelessEnumerable<object>.Create(treeItem.ExistingBlocks));
                    }
                }
                result.SetTopNodes(tops);
            }
            else
            {
                if (withTopNodes)
                {
                    result.SetTopNodes(sC.GetBlockCollection(sCC));
                }
            }
            return result;
        }

        /// <summary>
        /// Instance counterpart of the block Subblock port hierarchy creation.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="sC">System Configuration.</param>
        /// <param name="sCC">System Configuration Component</param>
        /// <param name="innerPorts">Specify inner port filtering.</param>
        /// <param name="outerPorts">Specify outer port filtering.</param>
        /// <param name="withTopNodes">Specify whether the forest should have top nodes.</param>
        /// <param name="nonConfigTopNodes">Specify whether the forest should have nonconfig top nodes.</param>
        /// <param name="withITreeItemBlocks">Specify whether to take ITreeItems into account.</param>
        /// <returns>The forest.</returns>
        public IForest<T> BlockSubBlockPortHierarchyMethod<T>(ISystemConfiguration sC, ISystemConfigurationComponent sCC, bool innerPorts, bool outerPorts, bool withTopNodes,
            bool nonConfigTopNodes, bool withITreeItemBlocks)
        {
            return CreateBlockSubBlockPortHierarchy<T>(sC, sCC, innerPorts, outerPorts, withTopNodes, nonConfigTopNodes, withITreeItemBlocks);
        }

        /// <summary>
        /// Creates a block Subblock hierarchy forest.
        /// Children: IConnector to IPort connected to it. For IPort to IConnector paths see <see cref="PortBlockHierarchy"/> and <see cref="PortLinkPortHierarchy"/>.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="parent">Parent subblock.</param>
        /// <param name="innerPorts">Specify inner port filtering.</param>
        /// <param name="outerPorts">Specify outer port filtering.</param>
        /// <returns>The forest (Pre:false).</returns>
        public static IForest<T> BlockSubBlockPortHierarchy<T>(ISubBlock parent, bool innerPorts, bool outerPorts)
        {
            // The null manager keeps the default ExposedObjectsManager set up by the base creation
            // method.
            return BlockSubBlockPortHierarchy<T>(parent, innerPorts, outerPorts, null);
        }

        /// <summary>
        /// Creates a block Subblock hierarchy forest.
        /// Children: IBlock(s) to IConnector(s) and to IPort(s).
        /// In addition, this method calls the method <see cref="BlockSubBlockPortHierarchyMethod"/> in
        /// case an implementor has been set to the implementors property.
        /// </summary>
        /// <typeparam name="T">The encapsulated type. Needs to be an interface providing a derived interface
        /// of ISubBlock and one of IPort or IConnector to be able to replace the block.</typeparam>
        /// <param name="parent">Parent subblock.</param>
        /// <param name="innerPorts">Specify inner port filtering.</param>
        /// <param name="outerPorts">Specify outer port filtering.</param>
        /// <param name="exposedObjectsManager">May be null. Manager object that handles the attribute exposing.</param>
        /// <returns>The forest (Pre:false).</returns>
        /// <remarks>It is always tested (also for <paramref name="innerPorts"/> == false that IPorts are configurable.)</remarks>
        public static IForest<T> BlockSubBlockPortHierarchy<T>(ISubBlock parent, bool innerPorts, bool outerPorts, ExposedObjectsManager<T> exposedObjectsManager)
        {
            if (ForestCreator.Implementor != null)
            {
                // The implementor path drops exposedObjectsManager, since the instance overload
                // has no such parameter.
                return ForestCreator.Implementor.BlockSubBlockPortHierarchyMethod<T>(parent, innerPorts, outerPorts);
            }
            return CreateBlockSubBlockPortHierarchy<T>(parent, innerPorts, outerPorts, exposedObjectsManager);
        }

        /// <summary>
        /// Builds the default block Subblock port hierarchy forest of a parent subblock without consulting the implementor.
        /// </summary>
        private static IForest<T> CreateBlockSubBlockPortHierarchy<T>(ISubBlock parent, bool innerPorts, bool outerPorts, ExposedObjectsManager<T> exposedObjectsManager)
        {
            ISubBlockForest<T> result = ForestCreator.BlockSubBlockHierarchy<T>();

            if (exposedObjectsManager != null)
            {
                // Replacing the manager drops the Expose and UnExpose functors that the base
                // creation method set on the default manager, unless the supplied manager carries
                // its own.
                result.ExposedObjectsManager = exposedObjectsManager;
            }

            result.InnerPorts = innerPorts;
            result.OuterPorts = outerPorts;
            // The top nodes are the parent's own children, so the parent is not a node itself; the
            // cast needs T to accept an ISubBlock.
            result.TopNodes = result.Children((T)(object)parent);

            return result;
        }

        /// <summary>
        /// Instance counterpart of the block Subblock port hierarchy creation for a parent subblock.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="parent">Parent subblock.</param>
        /// <param name="innerPorts">Specify inner port filtering.</param>
        /// <param name="outerPorts">Specify outer port filtering.</param>
        /// <returns>The forest.</returns>
        public IForest<T> BlockSubBlockPortHierarchyMethod<T>(ISubBlock parent, bool innerPorts, bool outerPorts)
        {
            return CreateBlockSubBlockPortHierarchy<T>(parent, innerPorts, outerPorts, null);
        }
        #endregion

        #region System configuration hierarchy.

        /// <summary>
        /// Creates a tree item hierarchy for a given system configuration component.
        /// Children: ITreeItem(s) to child IParameterizationDeviceItem(s) and ITreeItem(s).
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="sC">System configuartion component.</param>
        /// <param name="sysConf">SystemConfiguration.</param>
        /// <returns>The forest (Pre:false).</returns>
        public static IForest<T> TreeItemHierarchy<T>(ISystemConfigurationComponent sC, ISystemConfiguration sysConf)
        {
            if (ForestCreator.Implementor != null)
            {
                return ForestCreator.Implementor.TreeItemHierarchyMethod<T>(sC, sysConf);
            }
            return CreateTreeItemHierarchy<T>(sC, sysConf);
        }

        /// <summary>
        /// Builds the default tree item hierarchy forest without consulting the implementor.
        /// </summary>
        private static IForest<T> CreateTreeItemHierarchy<T>(ISystemConfigurationComponent sC, ISystemConfiguration sysConf)
        {
            ITreeItemForest<T> result = ITreeItemForest<T>.SystemConfigurationComponentHierarchy(sC, sysConf);
            // The same pattern recurs in every factory: the reference count is lowered without
            // freeing, so the returned forest does not keep the reference taken at creation and
            // the caller holds the only one.
            result.DecrementRefCounterNoFree();
            return result;
        }

        /// <summary>
        /// Instance counterpart of the tree item hierarchy creation.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="sC">System configuartion component.</param>
        /// <param name="sysConf">SystemConfiguration.</param>
        /// <returns>The forest.</returns>
        public IForest<T> TreeItemHierarchyMethod<T>(ISystemConfigurationComponent sC, ISystemConfiguration sysConf)
        {
            return CreateTreeItemHierarchy<T>(sC, sysConf);
        }

        /// <summary>
        /// Creates a tree item hierarchy.
        /// Children: Instances of ITreeItem to child ITreeItem(s).
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <returns>The forest (Pre:false).</returns>
        public static IForest<T> TreeItemHierarchy<T>()
        {
            // This overload never checks the implementor, so it always builds the default forest.
            ITreeItemForest<T> result = new ITreeItemForest<T>();
            result.DecrementRefCounterNoFree();
            return result;
        }

        /// <summary>
        /// Builds a forest for a current device-device-parameterizationstructure
        /// Children: ITreeItem to ITreeItem as child and IParameterizationDevideItem as child.
        /// </summary>        
        /// <typeparam name="T">The encapsulated type.</typeparam> 
        /// <param name="pM">Platform Manager as start.</param>
        /// <returns>The forest</returns>
        public static IForest<T> CurrentDeviceHierarchy<T>(IPlatformManager pM)
        {
            if (ForestCreator.Implementor != null)
            {
                return ForestCreator.Implementor.CurrentDeviceHierarchyMethod<T>(pM);
            }
            return CreateCurrentDeviceHierarchy<T>(pM);
        }

        /// <summary>
        /// Builds the default current device hierarchy forest without consulting the implementor.
        /// </summary>
        private static IForest<T> CreateCurrentDeviceHierarchy<T>(IPlatformManager pM)
        {
            ITreeItemForest<T> result = ITreeItemForest<T>.CurrentDeviceHierarchy(pM);
            result.DecrementRefCounterNoFree();
            return result;
        }

        /// <summary>
        /// Instance counterpart of the current device hierarchy creation.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="pM">Platform Manager as start.</param>
        /// <returns>The forest</returns>
        public IForest<T> CurrentDeviceHierarchyMethod<T>(IPlatformManager pM)
        {
            return CreateCurrentDeviceHierarchy<T>(pM);
        }

        /// <summary>
        /// Builds a forest for the platform manager's tree item and device hierarchy.
        /// Children: ITreeItem to ITreeItem as child and IParameterizationDevideItem.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="pM">The platform manager</param>
        /// <returns>The forest</returns>
        public static IForest<T> PlatformManagerDeviceHierarchy<T>(IPlatformManager pM)
        {
            // Like the parameterless tree item overload, this skips the implementor and always
            // builds the default forest.
            ITreeItemForest<T> result = ITreeItemForest<T>.PlatformManagerDeviceHierarchy(pM);
            result.DecrementRefCounterNoFree();
            return result;
        }

        /// <summary>
        /// Instance counterpart of the platform manager device hierarchy creation.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="pM">The platform manager</param>
        /// <returns>The forest</returns>
        public IForest<T> PlatformManagerDeviceHierarchyMethod<T>(IPlatformManager pM)
        {
            return PlatformManagerDeviceHierarchy<T>(pM);
        }
        #endregion

        #region Consistent Element Hierarchy.

        /// <summary>
        /// Builds a forest for the consistent elements in a platform manager.
        /// At the moment only packet routers are considered as consistancy checker.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <returns>The forest</returns>
        public static IForest<T> ConsistentElementHierarchy<T>()
        {
            IConsistentElementForest<T> result = new IConsistentElementForest<T>();
            result.DecrementRefCounterNoFree();
            return result;
        }

        #endregion

        #region Port/Port link hierarchy.

        /// <summary>
        /// Builds a forest for the Port-Link-Port-Hierarchy.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="LeftToRight">Specifies the forests direction: true for left to right, false for right to left.</param>
        /// <returns>The forest.</returns>
        public static IForest<T> PortLinkPortHierarchy<T>(bool LeftToRight)
        {
            PortLinkPortForest<T> result = new PortLinkPortForest<T>(LeftToRight);
            result.DecrementRefCounterNoFree();
            return result;
        }
        #endregion

        #region Port/Block hierarchy.

        /// <summary>
        /// Builds a forest for the Port-Link Hierarchy.
        /// Children: IPort to ISubblock and ISubBlock to IPort.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="LeftToRight">Specifies the forests direction: true for left to right, false for right to left.</param>
        /// <returns>The forest.</returns>
        public static IForest<T> PortBlockHierarchy<T>(bool LeftToRight)
        {
            PortBlockForest<T> result = new PortBlockForest<T>(LeftToRight);
            result.DecrementRefCounterNoFree();
            return result;
        }
        #endregion

        #region Resource Hierarchy.

        /// <summary>
        /// Builds a forest for the Resource Hierarchy.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="includeAbstractRequirementTree">Include the abstract requirement tree.</param>
        /// <param name="includeConcreteRequirementTree">Include the concrete requirement tree.</param>
        /// <returns>The forest.</returns>
        public static IForest<T> HWResourceHierarchy<T>(bool includeAbstractRequirementTree, bool includeConcreteRequirementTree)
        {
            // The flags are set before the count drop, while the factory still holds its
            // reference.
            HWResourceForest<T> result = new HWResourceForest<T>();
            result.IncludeAbstractRequirementTree = includeAbstractRequirementTree;
            result.IncludeConcreteRequirementTree = includeConcreteRequirementTree;
            result.DecrementRefCounterNoFree();
            return result;
        }

        /// <summary>
        /// Builds a forest for the Resource Provider Hierarchy.
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="sC">SystemConfiguration.</param>
        /// <returns>The forest.</returns>
        public static IForest<T> HWResourceProviderHierarchy<T>(ISystemConfiguration sC)
        {
            // sC is not used, so the result is a default resource forest with both requirement
            // tree flags left unset.
            HWResourceForest<T> result = new HWResourceForest<T>();
            result.DecrementRefCounterNoFree();
            return result;
        }
        #endregion

        /// <summary>
        /// Builds a forest for a mapping children hierarchy.
        /// Children: IBlock(s) to IPin(s).
        /// </summary>
        /// <typeparam name="T">The encapsulated type.</typeparam>
        /// <param name="isConnectionToInnerPort">Builds forest for connections to inner ports, false for connections to outer ports.</param>
        /// <returns>The forest (Pre:false).</returns>
        public static IForest<T> MappingHierarchy<T>(bool isConnectionToInnerPort)
        {
            MappingForest<T> result = new MappingForest<T>(isConnectionToInnerPort);
            result.DecrementRefCounterNoFree();
            return result;
        }

        #endregion

        #region Creation of base classes.

        /// <summary>
        /// Use this method to create a forest that connects subblocks to their parent blocks.
        /// </summary>
        /// <typeparam name="T">Type of encapsulated element.</typeparam>
        /// <returns>The newly created forest.</returns>
        internal static ISubBlockForest<T> BlockSubBlockHierarchy<T>()
        {
            ISubBlockForest<T> result = new ISubBlockForest<T>();
            // The functors hook block events when an element is exposed and unhook them when it is
            // hidden.
            result.ExposedObjectsManager.ExposeFunctor = new VoidFunctor<T>(result.RegisterWithBlockEvents);
            result.ExposedObjectsManager.UnExposeFunctor = new VoidFunctor<T>(result.UnregisterWithBlockEvents);
            // UnExposeAll runs on dispose, so every block registered through the expose functor is
            // unregistered before the forest goes.
            result.DisposeEvent += new VoidFunctor<DisposableBase, EventArgs>(result.UnExposeAll);
            result.DecrementRefCounterNoFree();
            return result;
        }

        /// <summary>
        /// Use this method to create a forest that connects blocks to their subblocks.
        /// </summary>
        /// <typeparam name="T">Type of encapsulated element.</typeparam>
        /// <param name="sCC">System Configuration Component</param>
        /// <param name="sysConf">System Configuration.</param>
        /// <returns>The newly created forest.</returns>
        internal static ISubBlockForest<T> BlockSubBlockHierarchy<T>(ISystemConfigurationComponent sCC, ISystemConfiguration sysConf)
        {
            // This mirrors the parameterless overload; only the constructor arguments differ.
            ISubBlockForest<T> result = new ISubBlockForest<T>(sCC, sysConf);
            result.ExposedObjectsManager.ExposeFunctor = new VoidFunctor<T>(result.RegisterWithBlockEvents);
            result.ExposedObjectsManager.UnExposeFunctor = new VoidFunctor<T>(result.UnregisterWithBlockEvents);
            result.DisposeEvent += new VoidFunctor<DisposableBase, EventArgs>(result.UnExposeAll);
            result.DecrementRefCounterNoFree();
            return result;
        }
        #endregion

        #region ResourceProviderForests

        /// <summary>
        /// Updates the top nodes of a resource forest with the current resource provider.
        /// </summary>
        private class HWResourceProviderEventHandler<T> : MarshalByRefObject
        {
            /// <summary>
            /// The resource manager providing the resource provider.
            /// </summary>
            private ResourceManager m_ResourceManager;

            /// <summary>
            /// The forest to update.
            /// </summary>
            private HWResourceForest<T> m_Forest;

            /// <summary>
            /// Constructor.
            /// </summary>
            public HWResourceProviderEventHandler(ResourceManager rM, HWResourceForest<T> forest)
            {
                // Provider is not read here but each time Apply runs, so the forest shows the
                // provider current at the time of the event.
                m_ResourceManager = rM;
                m_Forest = forest;
            }            

            /// <summary>
            /// Sets the resource provider as top node and raises the forest changed event.
            /// </summary>
            public void Apply(object sender, EventArgs e)
            {
                // The top node list is replaced, not changed in place; it always holds exactly one
                // entry, which is null if the manager has no provider.
                List<T> tops = new List<T>();
                ResourceProvider rP = m_ResourceManager.Provider;
                tops.Add((T)(object)rP);
                m_Forest.TopNodes = tops;
                // Null as the argument marks a change to the whole forest, after the top nodes
                // have been replaced.
                m_Forest.RaiseEvent(null);

            }
        }
        #endregion
    }
}
