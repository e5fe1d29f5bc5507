/*
 * Keeps one system configuration: a set of loaded sub-components, plus the record of which of
 * their blocks, ports and links make up the current signal chain. The constructor reads an
 * application type string and loads the matching sub-components through AssemblyLoader. It wraps
 * each one in a BlockCollection and subscribes to its events; the "BDH" type also builds helper
 * services that receive this instance. Adding or removing blocks and ports walks the ParentBlock
 * and SubBlocks trees and updates two dictionaries kept in step, then raises
 * ConfigurationElementsChanged and the one-shot dirty event. Arrangements (working views) live in
 * a root list and a leaf list. Read and Write hold syncRoot and handle four child nodes in a fixed
 * order: components, configuration, block collections, working views.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.Consistency;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;
using torneTec.HostCoreServer.SystemConfiguration.Messages;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.TopologyEditing;
using torneTec.HostCoreServer.Translation;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// a common system configuration application
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ISystemConfiguration))]
    public class SystemConfiguration : MarshalByRefObject, ISystemConfiguration, ISystemConfigurationEvents, ICoreSerialize
    {
        #region members and constants

        /// <summary>
        /// These three constants are passed together to every MessageWrapper this class creates, so
        /// load and save messages carry the same component identity.
        /// </summary>
        internal const string COMPONENT_NAME = "System Configuration";
        internal const int MAIN_MODULE_NUMBER = 211;
        internal const int SUB_MODULE_NUMBER = 39;

        /// <remarks>possible for all applications</remarks>
        private static Dictionary<ComponentType, SysConfigComponentDef> allComponents;

        /// <summary>
        /// Static definitions pairing a component type with the full type name that
        /// CreateSubComponent hands to AssemblyLoader.CreateObjectEx; every instance shares them
        /// through allComponents.
        /// </summary>
        private static SysConfigComponentDef hardwareTopoloy = new SysConfigComponentDef(ComponentType.HardwareTopology, "torneTec.HostCoreServer.HWSystem.HWSysSpec");
        private static SysConfigComponentDef modelTopology = new SysConfigComponentDef(ComponentType.ModelTopology, "torneTec.HostCoreServer.ModelSupport.ModelConfigurationComponent");
        private static SysConfigComponentDef functionLib = new SysConfigComponentDef(ComponentType.FunctionLibrary, "torneTec.HostCoreServer.IOFunctionLibrary.IOFuncLibRoot");
        private static SysConfigComponentDef deviceTopology = new SysConfigComponentDef(ComponentType.DeviceTopology, "torneTec.HostCoreServer.DeviceTopology.DeviceTopology");
        private static SysConfigComponentDef externalWiring = new SysConfigComponentDef(ComponentType.DeviceTopology, "torneTec.HostCoreServer.ExternalWiring.Topology");

        /// <remarks>private to each application</remarks>
        private object application;
        /// <summary>
        /// Set by the constructor and afterwards read or replaced only under syncRoot through the
        /// ApplicationId property.
        /// </summary>
        private CfgDeskApplicationId applicationId;

        /// <summary>
        /// Chooses which sub-components the constructor creates, and is later compared with "PSSC"
        /// to refuse link checks, refuse signal chain logging and bypass configuration bookkeeping
        /// in ConfigurationChangedEventListener.
        /// </summary>
        private string applicationType;

        /// <summary>
        /// Guards the public entry points and is exposed to the package through SyncRoot, so helper
        /// objects can lock on the same monitor; Monitor locks are re-entrant, so event handlers
        /// invoked under the lock may call back in on the same thread.
        /// </summary>
        private readonly object syncRoot = new object();

        /// <summary>
        /// A SortedDictionary, so InitSubComponents, CreateDefaultConfiguration, GetAllBlocks,
        /// WriteComponents and WriteBlockCollecions all visit components in ComponentType enum
        /// order rather than creation order.
        /// </summary>
        private SortedDictionary<ComponentType, ICoreSystemConfigurationComponent> subComponents = new SortedDictionary<ComponentType, ICoreSystemConfigurationComponent>();

        /// <summary>
        /// Set by NewConfiguration and Read; RemoveConfiguration only tears elements down while it
        /// is true, so a second removal does nothing.
        /// </summary>
        private bool configurationExists;

        /// <summary>
        /// Latches after the first change so ConfigurationDirty fires once per clean period; Read
        /// and a successful Write reset it.
        /// </summary>
        private bool dirty;

        /// <summary>
        /// True for the duration of Read so that the many add events raised while loading do not
        /// mark the configuration dirty.
        /// </summary>
        private bool loading;

        /// <summary>
        /// Maps each block in the configuration to the subset of its own direct ports that are in
        /// the configuration; parent blocks added on behalf of a child start with an empty list.
        /// Every add or remove of a port updates this list and configurationPorts together.
        /// </summary>
        private Dictionary<ISubBlock, List<IPort>> configurationBlocks = new Dictionary<ISubBlock, List<IPort>>();
        /// <summary>
        /// Used as a set of configured ports: the value is always true and only ContainsKey, Keys
        /// and Remove are used. Dictionary.Add throws on a port that is already present, so the add
        /// paths check membership first.
        /// </summary>
        private Dictionary<IPort, bool> configurationPorts = new Dictionary<IPort, bool>();

        /// <summary>
        /// Created for both application types after the switch, so link lookups during load, status
        /// checks and teardown find it non-null once construction has completed.
        /// </summary>
        private LinkManager linkManager;

        /// <summary>
        /// One BlockCollection per successfully created sub-component, under the same ComponentType
        /// key. A main block enters its collection when it or a descendant joins the configuration
        /// and leaves when it is removed.
        /// </summary>
        private Dictionary<ComponentType, ICoreBlockCollection> blockCollections = new Dictionary<ComponentType, ICoreBlockCollection>(4);

        /// <summary>
        /// arrangementRoots keeps the top-level groups and arrangements in display order, while
        /// arrangementLeafs keeps every IArrangement at any depth; a root arrangement sits in both
        /// lists.
        /// </summary>
        private List<IArrangementGroup> arrangementRoots = new List<IArrangementGroup>();
        private List<IArrangement> arrangementLeafs = new List<IArrangement>();
        /// <summary>
        /// GenerateArrangementName appends a three-digit counter to this prefix, giving names such
        /// as "View_001".
        /// </summary>
        internal const string ARRANGEMENT_DEFAULT_PREFIX = "View_";

        /// <remarks>only used for live  applications</remarks>
        private Inspector inspector;

        /// <summary>
        /// Created only for the "BDH" application type, like signalChainBuilder, inspector and
        /// arrangementBuilder; for "PSSC" the properties that return these fields yield null.
        /// </summary>
        private DataTransferManager dataTransferManager;

        private SignalChainBuilderDispatcher signalChainBuilder;

        /// <summary>
        /// Created for every application type; its change event is forwarded to TranslationChanged
        /// by TranlsationChangedListener.
        /// </summary>
        private TranslationProvider translationProvider;

        private ITopologyBuilder arrangementBuilder;

        #endregion members and constants

        /// <summary>
        /// Builds the component set for the given type string: "PSSC" gets only the hardware
        /// topology, "BDH" gets all five component types plus the helper services. Any other string
        /// throws after the static table is filled but before linkManager and translationProvider
        /// exist.
        /// </summary>
        public SystemConfiguration(CfgDeskApplicationId applicationId, string applicationType)
        {
            // initialize all component definitions once
            if (allComponents == null)
            {
                // The static table is filled on the first construction only and then shared by
                // every later instance.
                allComponents = new Dictionary<ComponentType, SysConfigComponentDef>(3);
                allComponents.Add(ComponentType.HardwareTopology, hardwareTopoloy);
                allComponents.Add(ComponentType.ModelTopology, modelTopology);
                allComponents.Add(ComponentType.FunctionLibrary, functionLib);
                allComponents.Add(ComponentType.DeviceTopology, deviceTopology);
                allComponents.Add(ComponentType.ExternalWiring, externalWiring);
            }

            // 2. Instantiate components
            this.applicationId = applicationId;
            this.applicationType = applicationType;
            switch (applicationType)
            {
                case "PSSC":
                    // CreateSubComponent ignores load failures apart from a trace line, so after
                    // this call the hardware topology may be absent from subComponents.
                    CreateSubComponent(ComponentType.HardwareTopology);

                    InitSubComponents();
                    break;

                case "BDH":
                    CreateSubComponent(ComponentType.HardwareTopology);
                    CreateSubComponent(ComponentType.ModelTopology);
                    CreateSubComponent(ComponentType.FunctionLibrary);
                    CreateSubComponent(ComponentType.DeviceTopology);
                    CreateSubComponent(ComponentType.ExternalWiring);

                    // If the FunctionLibrary type failed to load it is missing from subComponents
                    // and this indexer throws KeyNotFoundException. If it loaded but does not
                    // implement IHwResourceManagement, mapping changes simply are not observed.
                    IHwResourceManagement hwInspector = subComponents[ComponentType.FunctionLibrary] as IHwResourceManagement;
                    if (hwInspector != null)
                        hwInspector.MappingChanged += ResourceMappingEventListener;

                    // Init runs only after every CreateSubComponent call for this type, so each
                    // component is initialized while all its siblings are already registered.
                    InitSubComponents();
                    //4. create misc services
                    signalChainBuilder = new SignalChainBuilderDispatcher(this);

                    // The helper services receive this instance only after the sub-components are
                    // initialized, so they are constructed against a complete component set.
                    dataTransferManager = new DataTransferManager(this);

                    // GetDevicePortConnections and GetConnectorPinConnections read buckets from
                    // this inspector, so they can only work on a "BDH" instance.
                    inspector = new Inspector(this);
                    inspector.Init();

                    arrangementBuilder = new ArrangementBuilder(this);
                    break;

                default:
                    throw new Exception("Unknown Application Type: " + applicationType);
            }


            linkManager = new LinkManager(this);
            translationProvider = new TranslationProvider(this);
            // Subscribed here, after the switch, for both application types; the listener
            // republishes each change with this instance as sender.
            translationProvider.TranlsationChanged += TranlsationChangedListener;
        }

        /// <summary>
        /// Loads the component type registered in allComponents, passing this instance as the only
        /// constructor argument, hooks its two events, then registers it and a new BlockCollection
        /// under the same key. Any exception is swallowed: a trace line is written and null is
        /// returned, and the constructor ignores the return value.
        /// </summary>
        private ICoreSystemConfigurationComponent CreateSubComponent(ComponentType componentType)
        {
            ICoreSystemConfigurationComponent subComponent = null;
            // This lookup sits outside the try block, so a type missing from allComponents throws
            // KeyNotFoundException to the caller instead of being traced.
            SysConfigComponentDef item = allComponents[componentType];

            try
            {
                //! a object must be created by "CreateObjectEx"!!! If the "CreateObjectEx"
                //! was not used, the application will crash if any COM interface method (in this case
                //! the com methods for self registration of the components will be called. The application will also crash
                //! if the OF identifies a DVCFG file and calls the ClearConfiguration method.

                subComponent = AssemblyLoader.CreateObjectEx<ICoreSystemConfigurationComponent>(item.TypeToLoad, new object[] { this });

                // Listeners are hooked before registration, so a component that raises an event
                // while it is being added is already wired to this instance.
                subComponent.ConfigurationChanged += ConfigurationChangedEventListener;
                subComponent.TopologyChanged += TopologyChangedEventListener;

                subComponents.Add(componentType, subComponent);

                // create a block collection
                BlockCollection blockCollection = new BlockCollection(subComponent);
                blockCollection.BlocksMoved += BlocksMovedEventListener;
                // Each component gets its own collection under the same key; reordering blocks in
                // it raises BlocksMoved, which only marks the configuration dirty.
                blockCollections.Add(componentType, blockCollection);
            }
            catch
            {
                Trace.WriteLine("SystemConfiguration: Error while loading: " + item.TypeToLoad);
                subComponent = null;
            }
            return subComponent;
        }

        /// <summary>
        /// Calls Init on each registered component in enum key order; components that failed to
        /// load are skipped because they were never added.
        /// </summary>
        private void InitSubComponents()
        {
            foreach (ICoreSystemConfigurationComponent subComponent in subComponents.Values)
            {
                subComponent.Init();
            }
        }
        #region ISystemConfiguration

        /// <summary>
        /// Gets a value indicating if there is configuration, that is either part of the current configuration.
        /// If there are links which are unused or to unused ports or if there are blocks, that only have unused
        /// ports they are not regarded to belong to the configuation. Such sets of ports and blocks can also
        /// exist in an "empty" configuration (ConfigurationExists == false).
        /// </summary>
        public bool ConfigurationExists
        {
            get { return configurationExists; }
        }

        /// <summary>
        /// Gets the application type. This is one of:
        /// ApplicationType.Configuration
        /// ApplicationType.Implementaion,
        /// </summary>
        public string ApplicationType
        {
            get
            {
                lock (syncRoot)
                {
                    return applicationType;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Configura application. This is set by CfgDesk application
        /// when the dll is loaded
        /// </summary>
        public object ParentApplication
        {
            get
            {
                lock (syncRoot)
                {
                    return application;
                }
            }
            // Before storing the new value, the setter releases the previous object when it is a
            // COM object; exceptions from ReleaseComObject are ignored, and the finally block
            // stores the new reference even if the release path throws.
            set
            {
                lock (syncRoot)
                {
                    try
                    { // Release our former COM reference, if needed
                        if (application != null)
                            if (application.GetType().IsCOMObject)
                                try
                                {
                                    Marshal.ReleaseComObject(application);
                                }
                                catch (Exception)
                                {
                                }
                    }
                    finally
                    { // Keep new reference
                        this.application = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the ApplicationId of the CfgDesk application that owns this configuration.
        /// </summary>
        public CfgDeskApplicationId ApplicationId
        {
            get
            {
                lock (syncRoot)
                {
                    return applicationId;
                }
            }

            set
            {
                lock (syncRoot)
                {
                    applicationId = value;
                }
            }
        }

        /// <summary>
        /// Executes a new configuration, thus removing any current configuration from the application.
        /// </summary>
        public void NewConfiguration()
        {
            // When a configuration already exists it is removed first, raising the removal events,
            // before the flag is set again.
            if (configurationExists)
                RemoveConfiguration();
            configurationExists = true;
        }

        /// <summary>
        /// Removes all elements that are considered part of the current configuration from the application.
        /// This includes the application, themselves, but not ungrouped yet unused elements.
        /// </summary>
        public void RemoveConfiguration()
        {
            // The flag is cleared first, then arrangements are deleted before blocks and links.
            // Clearing arrangements first means the Arrangement instances are already out of
            // arrangementLeafs when DeleteBlock later walks that list.
            if (configurationExists)
            {
                configurationExists = false;

                DeleteArrangements();
                DeleteConfigurationElements();
            }
        }

        /// <summary>
        /// Creates a default configurations. E. g. if there is a model mapping (from MotionDesk/HDMaps),
        /// a default IO configuration is created.
        /// </summary>
        public void CreateDefaultConfiguration()
        {
            // Only components that implement IDefaultConfiguration take part, visited in enum key
            // order; no configuration events are raised here.
            foreach (ICoreSystemConfigurationComponent subComponent in subComponents.Values)
            {
                IDefaultConfiguration defaultConfig = subComponent as IDefaultConfiguration;
                if (defaultConfig != null)
                {
                    defaultConfig.CreateDefaultConfiguration();
                }
            }
        }

        /// <summary>
        /// Adds a block and wires it's ports to the configuration including the links to the lower "configuration levels".
        /// Means the block is inserted into the signal generation chain below this block.
        /// </summary>
        public void AddToConfiguration(ISubBlock block)
        {
            // The argument is checked before the lock is taken; the change event is then raised
            // while syncRoot is still held.
            if (block == null)
                throw new ArgumentNullException("block");

            lock (syncRoot)
            {
                // An already complete block yields an empty list, and
                // OnConfigurationElementsChanges then raises nothing and leaves the dirty flag
                // alone.
                List<ISignalChainElement> addedElements = AddToConfigurationInternal(block);
                OnConfigurationElementsChanges(new ConfigurationElementsChangedEventArgs(addedElements, null));
            }
        }

        /// <summary>
        /// Adds the bocks an wires their ports to the configuration including the links to the lower "configuration levels".
        /// Means the blocks are inserted into the signal generation chain below this block.
        /// </summary>
        public void AddToConfiguration(IEnumerable<ISubBlock> blocks)
        {
            if (blocks == null)
                throw new ArgumentNullException("blocks");

            lock (syncRoot)
            {
                List<ISignalChainElement> addedElements = new List<ISignalChainElement>();

                // Elements from all blocks are collected into one list, so listeners receive a
                // single event for the whole batch.
                foreach (ISubBlock block in blocks)
                    addedElements.AddRange(AddToConfigurationInternal(block));

                OnConfigurationElementsChanges(new ConfigurationElementsChangedEventArgs(addedElements, null));
            }
        }

        /// <summary>
        /// Adds the specified port to the configuration including the links to the lower "configuration levels".
        /// Means the port is inserted into the signal generation chain below its parent block and maybe the parents
        /// of that block (if they are not already part of the configuration).
        /// </summary>
        public void AddToConfiguration(IPort port)
        {
            if (port == null)
                throw new ArgumentNullException("port");

            lock (syncRoot)
            {
                // A port that is already configured yields an empty list, and no event is raised.
                List<ISignalChainElement> addedElements = AddToConfigurationInternal(port);
                OnConfigurationElementsChanges(new ConfigurationElementsChangedEventArgs(addedElements, null));
            }
        }

        /// <summary>
        /// Ancestors come first, without their ports, then the block with all its ports and
        /// sub-blocks. Example: block C under B under main block A, none configured, gives A, B, C,
        /// then C's ports, then C's sub-blocks and their ports.
        /// </summary>
        private List<ISignalChainElement> AddToConfigurationInternal(ISubBlock block)
        {
            List<ISignalChainElement> addedElements = AddParentsToConfiguration(block, false);
            addedElements.AddRange(AddBlockToConfiguration(block, true));
            return addedElements;
        }

        /// <summary>
        /// Only unconfigured ports are handled. The port's owning sub-block is found by searching
        /// down from port.MainBlock, then ancestors and the owner are added shallow, so none of the
        /// owner's other ports join. The port must be listed somewhere under its main block;
        /// otherwise the owner is null and the parent walk throws NullReferenceException.
        /// </summary>
        private List<ISignalChainElement> AddToConfigurationInternal(IPort port)
        {
            List<ISignalChainElement> addedElements = new List<ISignalChainElement>();
            if (!configurationPorts.ContainsKey(port))
            {
                ISubBlock block = GetContainingBlock(port);
                addedElements = AddParentsToConfiguration(block, false);
                addedElements.AddRange(AddBlockToConfiguration(block, false));
                // The owner's list exists here because AddBlockToConfiguration has just created it
                // if needed.
                configurationBlocks[block].Add(port);
                configurationPorts.Add(port, true);
                addedElements.Add(port);
            }
            return addedElements;
        }

        /// <summary>
        /// Climbs ParentBlock until it reaches an ancestor that is already configured or runs out
        /// of parents; each newly added ancestor is inserted at index 0, which keeps the result
        /// ordered top-down.
        /// </summary>
        private List<ISignalChainElement> AddParentsToConfiguration(ISubBlock block, bool addParentPorts)
        {
            List<ISignalChainElement> addedElements = new List<ISignalChainElement>();
            for (ISubBlock parentBlock = block.ParentBlock; parentBlock != null; parentBlock = parentBlock.ParentBlock)
            {
                if (configurationBlocks.ContainsKey(parentBlock))
                    break;
                configurationBlocks.Add(parentBlock, new List<IPort>());
                addedElements.Insert(0, parentBlock);
                // When requested, each newly added parent also gets all of its own direct ports;
                // Dictionary.Add throws if one of them is already in configurationPorts.
                if (addParentPorts)
                {
                    foreach (IPort parentPort in GetPortsFromSubBlock(parentBlock, false))
                    {
                        configurationPorts.Add(parentPort, true);
                        configurationBlocks[parentBlock].Add(parentPort);
                        addedElements.Add(parentPort);
                    }
                }
                // After the loop, block is the topmost block added in this call. It is a main
                // block only if the walk ran all the way up, or if the starting block had no
                // parent at all.
                block = parentBlock;
            }
            IBlock mainBlock;
            // A main block joins its component's collection the first time anything beneath it is
            // configured; the null argument is the position passed to InsertBlock.
            if (TryCastToMainBlock(block, out mainBlock) && !blockCollections[mainBlock.Component].Contains(mainBlock))
                blockCollections[mainBlock.Component].InsertBlock(mainBlock, null);
            return addedElements;
        }

        /// <summary>
        /// Registers the block if it is new. With deep set, it also adds each direct port (inner
        /// first, then outer) that the block's list lacks, then recurses into the sub-blocks;
        /// shallow mode leaves the port list untouched.
        /// </summary>
        private List<ISignalChainElement> AddBlockToConfiguration(ISubBlock block, bool deep)
        {
            List<ISignalChainElement> addedElements = new List<ISignalChainElement>();
            List<IPort> ports;
            if (!configurationBlocks.TryGetValue(block, out ports))
            {
                ports = new List<IPort>();
                configurationBlocks.Add(block, ports);
                addedElements.Add(block);
            }
            if (deep)
            {
                foreach (IPort port in GetPortsFromSubBlock(block, false))
                {
                    // The check is made against this block's own list; a port already recorded
                    // under a different block would make configurationPorts.Add throw.
                    if (!ports.Contains(port))
                    {
                        ports.Add(port);
                        configurationPorts.Add(port, true);
                        addedElements.Add(port);
                    }
                }
                if (block.SubBlocks != null)
                { // Sub blocks
                    foreach (ISubBlock subBlock in block.SubBlocks)
                        addedElements.AddRange(AddBlockToConfiguration(subBlock, deep));
                }
            }
            return addedElements;
        }

        /// <summary>
        /// Removes the specified block and removes any unused links from the butom of the "configuration levels"
        /// to the block (this ay also affect parallel/neigboring blocks).
        /// Means all links from the model elements to the block are deleted from the signal generation chain. Any unused
        /// parent blocks of the block (see ISystemConfiguration.IsPartOfConfiguration) are removed, too.
        /// </summary>
        public void RemoveFromConfiguration(ISubBlock block)
        {
            if (block == null)
                throw new ArgumentNullException("block");

            lock (syncRoot)
            {
                List<ISignalChainElement> removedElements = RemoveFromConfigurationInternal(block);
                // Removed elements are taken out of every leaf arrangement before the event is
                // raised, so listeners already see updated arrangements.
                RemoveFromArrangements(removedElements);
                OnConfigurationElementsChanges(new ConfigurationElementsChangedEventArgs(null, removedElements));
            }
        }

        /// <summary>
        /// Removes the specified port from the signal generation chain. All links from the port to the buttom of the "
        /// configuration levels" are removed as well as the parent blocks of the port.
        /// </summary>
        public void RemoveFromConfiguration(IPort port)
        {
            if (port == null)
                throw new ArgumentNullException("port");

            lock (syncRoot)
            {
                List<ISignalChainElement> removedElements = RemoveFromConfigurationInternal(port);
                RemoveFromArrangements(removedElements);
                OnConfigurationElementsChanges(new ConfigurationElementsChangedEventArgs(null, removedElements));
            }
        }

        /// <summary>
        /// Unknown blocks produce an empty list. Otherwise the whole subtree goes first, then the
        /// ancestors that are left empty; the block itself is excluded from the upward walk because
        /// it is already gone.
        /// </summary>
        private List<ISignalChainElement> RemoveFromConfigurationInternal(ISubBlock block)
        {
            List<ISignalChainElement> removedElements = new List<ISignalChainElement>();
            if (configurationBlocks.ContainsKey(block))
            {
                removedElements.AddRange(RemoveBlockFromConfiguration(block)); //remove block, its ports and all sub blocks and their ports
                removedElements.AddRange(RemoveEmptyParentsFromConfiguration(block, false)); // remove all parent blocks that remain without block and ports
            }
            return removedElements;
        }

        /// <summary>
        /// The owner is found by scanning the recorded port lists, not the live tree, so it matches
        /// the block the port was added under. The walk then starts at that owner, so an owner left
        /// with no ports and no configured sub-blocks is removed as well. Example: P is B's only
        /// port and B is A's only configured child, giving P, B, A.
        /// </summary>
        private List<ISignalChainElement> RemoveFromConfigurationInternal(IPort port)
        {
            List<ISignalChainElement> removedElements = new List<ISignalChainElement>();
            if (configurationPorts.ContainsKey(port))
            {
                ISubBlock parentBlock = FindContainingBlockInConfiguration(port);
                configurationBlocks[parentBlock].Remove(port);
                configurationPorts.Remove(port);
                removedElements.Add(port);
                removedElements.AddRange(RemoveEmptyParentsFromConfiguration(parentBlock, true)); // remove all parent blocks that remain without block and ports
            }
            return removedElements;
        }

        /// <summary>
        /// Sub-blocks are removed recursively before the block's own ports and the block, so the
        /// result lists the deepest elements first.
        /// </summary>
        private List<ISignalChainElement> RemoveBlockFromConfiguration(ISubBlock block)
        {
            List<ISignalChainElement> removedElements = new List<ISignalChainElement>();
            // loop until there are no existing parallel blocks
            while (configurationBlocks.ContainsKey(block))
            {
                if (block.SubBlocks != null)
                { // Sub blocks
                    foreach (ISubBlock subBlock in block.SubBlocks)
                        removedElements.AddRange(RemoveBlockFromConfiguration(subBlock));
                }
                // remove block and all its ports. parent blocks are cleaned up by other functions
                foreach (IPort port in configurationBlocks[block])
                {
                    configurationPorts.Remove(port);
                    removedElements.Add(port);
                }
                // The block is listed after its ports, matching the order its subtree was
                // processed in.
                removedElements.Add(block);
                configurationBlocks.Remove(block);
            }
            IBlock mainBlock;
            // Only a main block (no parent, implements IBlock) is taken out of its collection and
            // deleted from its component; sub-blocks only leave the dictionaries.
            if(TryCastToMainBlock(block, out mainBlock))
            {
                blockCollections[mainBlock.Component].Remove(mainBlock);
                DeleteBlock(mainBlock);
            }
            return removedElements;
        }

        /// <summary>
        /// Walks upward from the block or its parent and removes each ancestor that has neither
        /// configured sub-blocks nor configured ports. It stops at the first ancestor that still
        /// has content or is not in the configuration.
        /// </summary>
        private List<ISignalChainElement> RemoveEmptyParentsFromConfiguration(ISubBlock block, bool includeSpecifiedBlock)
        {
            List<ISignalChainElement> removedElements = new List<ISignalChainElement>();
            // now search up to main block and delete all higher blocks
            ISubBlock parentBlock;
            if (includeSpecifiedBlock)
                parentBlock = block;
            else
                parentBlock = block.ParentBlock;
            while (parentBlock != null)
            {
                // delete parent block if it has no sub blocks and ports.
                // stop if the parent block hast subblocks left
                if (parentBlock.SubBlocks != null)
                    foreach (ISubBlock parentSubBlock in parentBlock.SubBlocks)
                        if (configurationBlocks.ContainsKey(parentSubBlock))
                            return removedElements;
                // stop if the block is not in the configuration or there are ports left
                if (!configurationBlocks.ContainsKey(parentBlock) || configurationBlocks[parentBlock].Count > 0)
                    return removedElements;
                // now remove the block
                configurationBlocks.Remove(parentBlock);

                // remove the block from the block collection and delete it
                IBlock mainBlock;
                // When the walk reaches an empty main block, it leaves the block collection and is
                // deleted from its component together with its links.
                if (TryCastToMainBlock(parentBlock, out mainBlock))
                {
                    blockCollections[mainBlock.Component].Remove(mainBlock);
                    DeleteBlock(mainBlock);
                }

                // go on with higher blocks
                removedElements.Add(parentBlock);
                parentBlock = parentBlock.ParentBlock;
            }
            return removedElements;
        }

        /// <summary>
        /// Each leaf arrangement receives the complete list and drops whatever of it it holds.
        /// </summary>
        private void RemoveFromArrangements(List<ISignalChainElement> removedElements)
        {
            foreach (IArrangement arrangement in arrangementLeafs)
            {
                arrangement.Remove(removedElements);
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the specified block is part of the current configuration.
        /// If there are links which are unused or to unused ports or if there are blocks, that only have unused
        /// ports they are not regarded to belong to the configuation. Such sets of ports and blocks can also
        /// exist in an "empty" configuration (ConfigurationExists == false).
        /// </summary>
        public bool IsPartOfConfiguration(ISubBlock block)
        {
            if (block == null)
                throw new ArgumentNullException("block");

            lock (syncRoot)
            {
                return configurationBlocks.ContainsKey(block);
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the specified port is the configuration.
        /// If there are links which are unused or to unused ports or if there are blocks, that only have unused
        /// ports they are not regarded to belong to the configuation. Such sets of ports and blocks can also
        /// exist in an "empty" configuration (ConfigurationExists == false).
        /// </summary>
        public bool IsPartOfConfiguration(IPort port)
        {
            if (port == null)
                throw new ArgumentNullException("port");

            lock (syncRoot)
            {
                return configurationPorts.ContainsKey(port);
            }
        }

        /// <summary>
        /// DeleteArrangement removes a root arrangement from arrangementRoots, so taking index 0
        /// repeatedly drains the list; one event then reports every deleted group and arrangement.
        /// </summary>
        private void DeleteArrangements()
        {
            List<IArrangementGroup> tmpRoots = new List<IArrangementGroup>();
            while (arrangementRoots.Count > 0)
                tmpRoots.AddRange(DeleteArrangement(arrangementRoots[0]));

            OnArrangementsChanged(new ArrangementsChangedEventArgs(null, tmpRoots, null, null, true));
        }


        /// <summary>
        /// Every collection is copied before iterating because the deletions modify it. Links go
        /// first, then configured ports: removing a port can also remove now-empty blocks up to and
        /// including the main block. Blocks that still remain are handled last.
        /// </summary>
        private void DeleteConfigurationElements()
        {
            List<ISignalChainElement> removedElements = new List<ISignalChainElement>();
            foreach (ILink link in new List<Mapping>(linkManager.Links))
            {
                removedElements.Add(link);
                linkManager.DeleteLinkInternal(link);
            }

            foreach (IPort port in new List<IPort>(configurationPorts.Keys))
            {
                removedElements.AddRange(RemoveFromConfigurationInternal(port));
            }

            // GetAllBlocks returns a snapshot, so blocks leaving their collections during this
            // loop do not disturb the enumeration; main blocks that are not in configurationBlocks
            // produce empty lists.
            foreach (IBlock block in GetAllBlocks())
            {
                removedElements.AddRange(RemoveFromConfigurationInternal(block));
            }

            // A single event reports all links, ports and blocks removed by the teardown.
            OnConfigurationElementsChanges(new ConfigurationElementsChangedEventArgs(null, removedElements));
        }

        #endregion ISystemConfiguration

        #region ISystemConfigurationEvents

        /// <summary>
        /// Is raised whenever the configuration has changed.
        /// </summary>
        public event EventHandler ConfigurationDirty;

        /// <summary>
        /// Fires only on the first change after a load or save and never while loading. Example:
        /// after Write, the first added port raises ConfigurationDirty; the second does not, until
        /// Read or Write clears dirty again.
        /// </summary>
        protected void OnConfigurationDirty()
        {
            if (!dirty && !loading)
            {
                dirty = true;
                if (ConfigurationDirty != null)
                    ConfigurationDirty(this, new EventArgs());
            }
        }

        #endregion ISystemConfigurationEvents

        #region Access

        /// <summary>
        /// Gets the component with the specified type.
        /// </summary>
        /// <param name="componentType">The type of the component.</param>
        /// <returns>The component object</returns>
        public ISystemConfigurationComponent GetComponent(ComponentType componentType)
        {
            // Returns null for types that were not created, for example ModelTopology in a "PSSC"
            // configuration, or for a type whose assembly failed to load.
            ICoreSystemConfigurationComponent existingComponent;

            if (subComponents.TryGetValue(componentType, out existingComponent))
                return existingComponent;
            return null;
        }

        /// <summary>
        /// Like GetComponent, this returns null when the component type was not created.
        /// </summary>
        public ITopologyBuilder GetTopologyBuilder(ComponentType componentType)
        {
            ICoreSystemConfigurationComponent existingComponent;

            if (subComponents.TryGetValue(componentType, out existingComponent))
                return existingComponent.TopologyBuilder;
            return null;
        }
        #endregion Access

        #region HwMappingMonitor

        /// <summary>
        /// Null for "PSSC" configurations and whenever the FunctionLibrary component does not
        /// implement IHwResourceManagement.
        /// </summary>
        public IHwResourceManagement HwResourceManagement
        {
            get
            {
                ICoreSystemConfigurationComponent hwComponent;

                if (subComponents.TryGetValue(ComponentType.FunctionLibrary, out hwComponent))
                    return hwComponent as IHwResourceManagement;
                return null;
            }
        }

        #endregion HwMappingMonitor

        #region import/export
        public bool ExportSignalChain(string fileName, string exportType, ISteerer steerer, params object[] parameters)
        {
            return true;
        }

        public bool ExportTopology(ITopologyComponent component, string fileName, string exportType, ISteerer steerer, params object[] parameters)
        {
            return true;
        }

        public bool ImportTopology(ITopologyComponent component, string fileName, string importType, ISteerer steerer, params object[] parameters)
        {
            return true;
        }

        #endregion import/export

        #region Event listeners
        /// <summary>
        /// React for changes on HwResourceManagement.
        /// </summary>
        private void ResourceMappingEventListener(object sender, HwMappingEventArgs args)
        {
            // Resource mapping changes count as edits and only set the dirty flag.
            OnConfigurationDirty();
        }

        #endregion Event listeners

        #region Accessing configuration

        /// <summary>
        /// Collects the blocks of every created component in enum key order into a new list and
        /// returns a read-only wrapper over it, so later changes to the collections do not affect
        /// the result.
        /// </summary>
        public ICollection<IBlock> GetAllBlocks()
        {
            List<IBlock> blocks = new List<IBlock>();
            foreach (ComponentType componentType in subComponents.Keys)
                foreach (IBlock block in blockCollections[componentType])
                    blocks.Add(block);
            return blocks.AsReadOnly();
        }

        /// <summary>
        /// Visits every tree item depth-first from each non-null root of the component. A block is
        /// kept when its state matches and it is currently in the configuration; each membership
        /// test takes the lock separately.
        /// </summary>
        public ICollection<IBlock> GetBlocksByState(ISystemConfigurationComponent component, BlockState blockState)
        {
            List<IBlock> blocks = new List<IBlock>();
            foreach (ITreeItem rootItem in component.TreeRoots)
            {
                if (rootItem == null) { continue; }
                VisitTree(rootItem, treeItem =>
                {
                    if (treeItem.ExistingBlocks != null)
                        foreach (IBlock block in treeItem.ExistingBlocks)
                            if (block.BlockState == blockState && IsPartOfConfiguration(block))
                                blocks.Add(block);
                });
            }
            return blocks;
        }

        /// <summary>
        /// Pre-order traversal: the visitor sees a parent before any of its sub-items, and items
        /// without SubTreeItems end the recursion.
        /// </summary>
        internal static void VisitTree(ITreeItem root, TreeVisitor visit)
        {
            visit(root);
            if (root.SubTreeItems != null)
                foreach (ITreeItem item in root.SubTreeItems)
                    VisitTree(item, visit);
        }

        internal delegate void TreeVisitor(ITreeItem treeItem);

        /// <summary>
        /// The result holds the given block's own outer ports, then the inner ports of the block
        /// and of every nested sub-block; outer ports of sub-blocks are not included.
        /// </summary>
        public ICollection<IPort> GetPortsFromBlock(IBlock block)
        {
            lock (syncRoot)
            {
                List<IPort> portList = new List<IPort>();
                RecursiveGetOuterPorts(block, portList);
                RecursiveGetInnerPorts(block, portList);

                return portList.AsReadOnly();
            }
        }

        /// <summary>
        /// The dictionary removes duplicates, so a link between two ports of the same block is
        /// listed once; the Keys collection of this fresh dictionary is what gets returned.
        /// </summary>
        public ICollection<ILink> GetLinksFromBlock(IBlock block)
        {
            lock (syncRoot)
            {
                Dictionary<ILink, bool> links = new Dictionary<ILink, bool>();
                foreach (IPort port in GetPortsFromBlock(block))
                {
                    if (port.Links != null)
                        foreach (ILink link in port.Links)
                            links[link] = true;
                }
                return links.Keys;
            }
        }

        /// <summary>
        /// Reads only the given block's OuterPorts and does not descend into sub-blocks.
        /// </summary>
        private static void RecursiveGetOuterPorts(ISubBlock block, List<IPort> portList)
        {
            if (block.OuterPorts != null)
                foreach (IPort port in block.OuterPorts)
                {
                    portList.Add(port);
                }
        }

        /// <summary>
        /// Appends the block's inner ports, then recurses depth-first into each sub-block.
        /// </summary>
        private static void RecursiveGetInnerPorts(ISubBlock block, List<IPort> portList)
        {
            if (block.InnerPorts != null)
                foreach (IPort port in block.InnerPorts)
                {
                    portList.Add(port);
                }
            if (block.SubBlocks != null)
                foreach (ISubBlock subBlock in block.SubBlocks)
                {
                    RecursiveGetInnerPorts(subBlock, portList);
                }
        }

        /// <summary>
        /// Inner ports come before outer ports. With deep set, each sub-block's ports follow
        /// depth-first. Example: a block with inner I1, outer O1 and sub-block S holding inner I2
        /// gives I1, O1, I2 when deep, and I1, O1 when shallow.
        /// </summary>
        internal static List<IPort> GetPortsFromSubBlock(ISubBlock block, bool deep)
        {
            List<IPort> result = new List<IPort>();
            if (block.InnerPorts != null)
                foreach (IPort port in block.InnerPorts)
                    result.Add(port);
            if (block.OuterPorts != null)
                foreach (IPort port in block.OuterPorts)
                    result.Add(port);

            if (deep && block.SubBlocks != null)
            { // Sub blocks
                foreach (ISubBlock subBlock in block.SubBlocks)
                    result.AddRange(GetPortsFromSubBlock(subBlock, deep));
            }
            return result;
        }

        private static ISubBlock GetContainingBlock(IPort port)
        {
            return GetContainingBlock(port, port.MainBlock);
        }

        /// <summary>
        /// Depth-first search that returns the first block whose direct ports include the port, or
        /// null when none does; a new port list is built at every visited block.
        /// </summary>
        private static ISubBlock GetContainingBlock(IPort port, ISubBlock startBlock)
        {
            if (GetPortsFromSubBlock(startBlock, false).Contains(port))
                return startBlock;
            if (startBlock.SubBlocks != null)
                foreach (ISubBlock sub in startBlock.SubBlocks)
                {
                    ISubBlock containingBlock = GetContainingBlock(port, sub);
                    if (containingBlock != null)
                        return containingBlock;
                }
            return null;
        }

        /// <summary>
        /// Climbs ParentBlock until it meets an IBlock with no parent. If the chain ends without
        /// one, the recursion receives null and reading ParentBlock throws NullReferenceException.
        /// </summary>
        private static IBlock GetMainBlock(ISubBlock block)
        {
            IBlock mainBlock = block as IBlock;
            if (mainBlock != null // sub blocks are no IBlock, this rejects subblocks
                && mainBlock.ParentBlock == null) return mainBlock;

            return GetMainBlock(block.ParentBlock);
        }

        /// <summary>
        /// A main block is one with no parent that also implements IBlock; any other block reports
        /// false with mainBlock set to null.
        /// </summary>
        private static bool TryCastToMainBlock(ISubBlock block, out IBlock mainBlock)
        {
            if (block.ParentBlock == null)
            { // information to avoid expensive PortManager.IsInnerPort method
                mainBlock = block as IBlock;
                if (mainBlock != null)
                    return true;
            }
            mainBlock = null;
            return false;
        }

        /// <summary>
        /// Linear scan over every configured block and its port list, so the cost grows with blocks
        /// times ports. It returns the block recorded when the port was added, which may differ
        /// from the live owner after re-parenting.
        /// </summary>
        private ISubBlock FindContainingBlockInConfiguration(IPort port)
        {
            foreach (ISubBlock block in configurationBlocks.Keys)
                if (configurationBlocks[block].Contains(port))
                    return block;
            return null;
        }

        /// <summary>
        /// The static context is created on the first call from the current thread's culture name
        /// and reused for every later call, whatever culture is current then.
        /// </summary>
        internal static string Translate(object entity, TranslatableProperty property)
        { // Visible to HCS package only
            if (translationContext == null)
                translationContext = TranslatorFactory.CreateTranslationContext(Thread.CurrentThread.CurrentCulture.Name);
            return (string)translationContext.Translate(entity, property);
        }
        private static ITranslationContext translationContext;
        #endregion Accessing configuration

        /// <summary>
        /// Export the current signal generation chain to the specified file.
        /// </summary>
        /// <param name="path">The file to export the signal generation chain to.</param>
        /// <returns>If the signal generation chain has been successfully exported.</returns>
        public bool ExportFile(string typeName, string path, bool isCompleteConfig)
        {
            // The exporter type name is built from the argument. Example: typeName "Abc" loads
            // "torneTec.HostCoreServer.CoreFileExport.AbcFileExport", constructed with the
            // hardware topology component and the completeness flag. A null result from
            // AssemblyLoader yields false.
            lock (syncRoot)
            {
                ICoreFileExport exporter = AssemblyLoader.CreateObject<ICoreFileExport>("torneTec.HostCoreServer.CoreFileExport." + typeName + "FileExport", new object[] { this.subComponents[ComponentType.HardwareTopology], isCompleteConfig });

                if (exporter == null)
                    return false;
                return exporter.ExportFile(path);
            }
        }

        public ISignalChainBuilder GetSignalChainBuilder()
        {
            return signalChainBuilder;
        }

        /// <summary>
        /// Gets the translation for the specified entity,
        /// </summary>
        public object GetTranslation(object entity, ITranslationContext contex, TranslatableProperty property)
        {
            // Delegates to the provider created in the constructor; the method name on the
            // provider is used as it stands.
            return translationProvider.Tranlsate(entity, contex, property);
        }
        /// <summary>
        /// Raises when a translation has changed
        /// </summary>
        public event EventHandler<TranslationChangedEventArgs> TranslationChanged;

        /// <summary>
        /// Republishes the provider's event with this configuration as sender, so subscribers never
        /// see the provider itself.
        /// </summary>
        private void TranlsationChangedListener(object sender, TranslationChangedEventArgs e)
        {
            if (TranslationChanged != null)
                TranslationChanged(this, e);
        }

        /// <summary>
        /// Checks if an element has status information assigned to it.
        /// These information are only shown on build.
        /// </summary>
        /// <param name="element">The blocks</param>
        /// <returns>An enumerartion of strings which represents the information</returns>
        public IEnumerable<string> GetStatusInformation(ISignalChainElement element)
        {
            // Dispatches on the element kind. A link is rechecked through linkManager, with the
            // link itself passed as the third argument. A block uses the component of its main
            // block, and a core port uses its main block's component. Any other element yields
            // null.
            ILink link = element as ILink;
            if (link != null)
            {
                List<string> result = new List<string>();
                ICoreCompositeLinkState nstate = linkManager.CheckPortCombination(link.InnerPort as ICorePort, link.OuterPort as ICorePort, link);

                foreach (ICoreMessageContainer msg in nstate.StateInformation)
                    result.Add(msg.MessageText);
                return result;
            }

            ISubBlock block = element as ISubBlock;
            if (block != null)
            {
                // GetMainBlock climbs to the owning main block because only main blocks carry the
                // Component that selects the sub-component.
                ComponentType componentType = GetMainBlock(block).Component;
                return GetStatusInfomrationStrings(element, componentType);
            }

            ICorePort port = element as ICorePort;
            if (port != null)
            {
                ComponentType componentType = port.MainBlock.Component;
                return GetStatusInfomrationStrings(element, componentType);
            }

            return null;
        }
        /// <summary>
        /// Outputs the status information for each element of the current signal chain.
        /// Sets signal chain to build on success.
        /// </summary>
        public void LogSignalChainStatus()
        {
            // Sections are logged in a fixed order: device, IO and model block messages, then
            // device mapping links, then model port mapping links. A section is submitted only
            // when it has at least one message.
            if (applicationType == "PSSC")
                throw new ArgumentException("Functionality is only provided for 'Implementation' applications");

            // 1. First log the device config messages
            IList<ICoreMessageContainer> messages = GetBlockStatusMessages(ComponentType.DeviceTopology);
            if (messages.Count > 0)
                CreateParentMessage(new ConfigurationPreBuildWarningMsg(SignalChainTerms.DeviceConfig), messages).Submit();

            // 2. Log then the IO configuration
            messages = GetBlockStatusMessages(ComponentType.FunctionLibrary);
            if (messages.Count > 0)
                CreateParentMessage(new ConfigurationPreBuildWarningMsg(SignalChainTerms.IOConfig), messages).Submit();

            // 3. Log then the model configuration
            messages = GetBlockStatusMessages(ComponentType.ModelTopology);
            if (messages.Count > 0)
                CreateParentMessage(new ConfigurationPreBuildWarningMsg(SignalChainTerms.ModelConfig), messages).Submit();

            // 3. Log then the device mapping
            messages = GetDeviceMappingStatusMessages();
            if (messages.Count > 0)
                CreateParentMessage(new ConfigurationPreBuildWarningMsg(SignalChainTerms.DeviceMapping), messages).Submit();

            // 4. Log then the model module mapping
            messages = GetModelPortMappingStatusMessages();
            if (messages.Count > 0)
                CreateParentMessage(new ConfigurationPreBuildWarningMsg(SignalChainTerms.ModelPortMapping), messages).Submit();
        }

        /// <summary>
        /// Only configured main blocks of the requested type are asked for status, since the
        /// component reports on a whole main block; the component lookup throws
        /// KeyNotFoundException if that type was never created.
        /// </summary>
        private IList<ICoreMessageContainer> GetBlockStatusMessages(ComponentType componentType)
        {
            List<IBlock> rootBlocks = new List<IBlock>();
            // loop through all block which are in the configuration (they are key in the dictionary)
            foreach (ISubBlock block in configurationBlocks.Keys)
            {
                // check if they are main blocks, to check sub blocks is not necessary
                IBlock mainBlock;
                if (TryCastToMainBlock(block, out mainBlock)
                    && mainBlock.Component == componentType)//is from given type
                {
                    rootBlocks.Add(mainBlock);
                }
            }

            ICoreSystemConfigurationComponent component = subComponents[componentType];
            List<ICoreMessageContainer> messages = new List<ICoreMessageContainer>();
            foreach (IBlock mainBlock in rootBlocks)
            {
                messages.AddRange(component.GetStatusInformation(mainBlock));
            }

            return messages;
        }

        /// <summary>
        /// Together with GetModelPortMappingStatusMessages this splits the links by
        /// LinkManager.IsDeviceMappingLink, so each link is checked by exactly one of the two.
        /// Messages whose Status is None are dropped.
        /// </summary>
        private IList<ICoreMessageContainer> GetDeviceMappingStatusMessages()
        {
            List<ICoreMessageContainer> messages = new List<ICoreMessageContainer>();
            foreach (Mapping link in linkManager.Links)
            {
                if (LinkManager.IsDeviceMappingLink(link))
                {
                    ICoreCompositeLinkState nstate = linkManager.CheckPortCombination(link.InnerPort as ICorePort, link.OuterPort as ICorePort, link);
                    foreach (ICoreMessageContainer msg in nstate.StateInformation)
                    {
                        if (msg.Status != CoreMessageStatus.None)
                        {
                            messages.Add(msg);
                        }
                    }
                }
            }
            return messages;
        }

        /// <summary>
        /// This is the complement of the device mapping pass: non-device-mapping links are
        /// rechecked, and only messages with a status other than None are kept.
        /// </summary>
        private IList<ICoreMessageContainer> GetModelPortMappingStatusMessages()
        {
            List<ICoreMessageContainer> messages = new List<ICoreMessageContainer>();
            foreach (Mapping link in linkManager.Links)
            {
                if (!LinkManager.IsDeviceMappingLink(link))
                {
                    ICoreCompositeLinkState nstate = linkManager.CheckPortCombination(link.InnerPort as ICorePort, link.OuterPort as ICorePort, link);
                    foreach (ICoreMessageContainer msg in nstate.StateInformation)
                    {
                        if (msg.Status != CoreMessageStatus.None)
                        {
                            messages.Add(msg);
                        }
                    }
                }
            }
            return messages;
        }

        /// <summary>
        /// Wraps the header message and attaches every collected container as a child; the caller
        /// decides when to Submit.
        /// </summary>
        private static ICoreMessageContainer CreateParentMessage(BaseMessage parentMsg, IList<ICoreMessageContainer> subContainers)
        {
            ICoreMessageContainer result = new CoreMessageContainer(parentMsg);
            foreach (ICoreMessageContainer containers in subContainers)
            {
                result.AddSubContainer(containers);
            }
            return result;
        }

        /// <summary>
        /// A null result from the component produces an empty list instead of null.
        /// </summary>
        private IEnumerable<string> GetStatusInfomrationStrings(ISignalChainElement element, ComponentType elementType)
        {

            IEnumerable<ICoreMessageContainer> root = subComponents[elementType].GetStatusInformation(element);
            List<string> infoStr = new List<string>();

            if (root != null)
            {
                foreach (ICoreMessageContainer coreMessage in root)
                    infoStr.AddRange(GetDeepMessages(coreMessage, string.Empty));
            }

            return infoStr;
        }

        /// <summary>
        /// Pre-order flattening that adds four spaces of indent per level. Example: "A" containing
        /// "B", which contains "C", gives "A", "    B", "        C".
        /// </summary>
        private IEnumerable<string> GetDeepMessages(ICoreMessageContainer coreMessage, string prefix)
        {
            List<string> infoStr = new List<string>();
            infoStr.Add(prefix + coreMessage.MessageText);
            foreach (ICoreMessageContainer subMsg in coreMessage.SubContainers)
                infoStr.AddRange(GetDeepMessages(subMsg, prefix + "    "));

            return infoStr;
        }

        #region Internal access

        /// <summary>
        /// Gets the manager for data transfer dependencies.
        /// </summary>
        public IDataTransferManager DataTransferManager
        {
            // Null for "PSSC" configurations, like the signal chain builder, inspector and
            // arrangement builder properties below.
            get { return dataTransferManager; }
        }

        public ISignalChainBuilder SignalChainBuilder
        {
            get { return signalChainBuilder; }
        }

        /// <summary>
        /// Gets the inspector.
        /// </summary>
        public IInspector ConsistencyInspector
        {
            get { return inspector; }
        }

        public ITopologyBuilder ArrangementBuilder
        {
            get { return arrangementBuilder; }
        }

        /// <summary>
        /// Lets package helpers lock on the same monitor as the public methods of this class.
        /// </summary>
        internal object SyncRoot
        {
            get { return syncRoot; }
        }

        #endregion Internal access

        #region work views

        /// <summary>
        /// AsReadOnly wraps the live list and does not copy it, so callers see later additions, and
        /// an enumeration in progress throws if the list changes.
        /// </summary>
        public IEnumerable<IArrangementGroup> GetTopLevelArrangementGroups()
        {
            lock (syncRoot)
            {
                return arrangementRoots.AsReadOnly();
            }
        }

        /// <summary>
        /// Lazy iterator: nothing runs until enumeration, no lock is taken, and roots are yielded
        /// pre-order with each root followed by all of its nested groups.
        /// </summary>
        internal IEnumerable<IArrangementGroup> GetAllArrangements()
        {
            foreach (IArrangementGroup topLevelEntry in arrangementRoots)
            {
                yield return topLevelEntry;
                foreach(IArrangementGroup arrangementEntry in GetSubArrangements(topLevelEntry))
                {
                    yield return arrangementEntry;
                }
            }
        }

        /// <summary>
        /// Yields each sub-group followed by its own descendants, recursing depth-first.
        /// </summary>
        private IEnumerable<IArrangementGroup> GetSubArrangements(IArrangementGroup arrangementGroup)
        {
            foreach (IArrangementGroup subArrangement in arrangementGroup.SubGroups)
            {
                yield return subArrangement;
                foreach (IArrangementGroup subGroup in GetSubArrangements(subArrangement))
                    yield return subGroup;
            }
        }

        internal int GetArrangementRootCount() { return arrangementRoots.Count; }

        /// <summary>
        /// Registers an arrangement created elsewhere: it joins the roots only when it has no
        /// parent, and joins the leaves when it is an IArrangement. No name check is made and no
        /// event is raised.
        /// </summary>
        internal void AddArrangement1(IArrangementGroup arrangement)
        {

            if (arrangement.Parent == null)
            {
                arrangementRoots.Add(arrangement);
            }
            IArrangement leaf = arrangement as IArrangement;
            if (leaf != null)
            {
                arrangementLeafs.Add(leaf);
            }
        }

        /// <summary>
        /// Children are deleted first, working on a copy of SubGroups because RemoveSubGroup
        /// changes it. Example: root group G holding arrangement X returns X, G. The parent is cast
        /// to ArrangementGroup, so any other parent type throws InvalidCastException.
        /// </summary>
        internal IEnumerable<IArrangementGroup> DeleteArrangement(IArrangementGroup arrangement)
        {
            List<IArrangementGroup> result = new List<IArrangementGroup>();
            foreach (IArrangementGroup subGroup in new List<IArrangementGroup>(arrangement.SubGroups))
            {
                result.AddRange(DeleteArrangement(subGroup));
            }

            Arrangement impl = arrangement as Arrangement;
            if (impl != null)
            {
                impl.Clear();
                arrangementLeafs.Remove(impl);
            }
            if (arrangement.Parent == null)
                arrangementRoots.Remove(arrangement);
            else
                ((ArrangementGroup)arrangement.Parent).RemoveSubGroup(arrangement);
            result.Add(arrangement);
            return result;
        }

        internal void AddToArrangementRoots(IArrangementGroup arrangement)
        {
            arrangementRoots.Add(arrangement);
        }

        /// <summary>
        /// Inserts just before the follower, or appends when follower is null; a follower that is
        /// not in the list gives IndexOf of -1, and Insert then throws ArgumentOutOfRangeException.
        /// </summary>
        internal void AddToArrangementRoots(IArrangementGroup arrangement, IArrangementGroup follower)
        {
            if (follower == null)
            {
                AddToArrangementRoots(arrangement);
                return;
            }

            int index = arrangementRoots.IndexOf(follower);
            arrangementRoots.Insert(index, arrangement);
        }

        internal void RemoveFromArrangementRoots(IArrangementGroup arrangement)
        {
            arrangementRoots.Remove(arrangement);
        }

        /// <summary>
        /// Read-only wrapper over the live leaf list, not a snapshot.
        /// </summary>
        public ICollection<IArrangement> GetArrangements()
        {
            lock (syncRoot)
            {
                return arrangementLeafs.AsReadOnly();
            }
        }

        /// <summary>
        /// A name containing Path.DirectorySeparatorChar (a backslash on Windows) is resolved as a
        /// path; otherwise the first leaf whose name matches exactly, case included, is returned.
        /// </summary>
        public IArrangement GetArrangementByName(string name)
        {
            lock (syncRoot)
            {
                if (name.IndexOf(Path.DirectorySeparatorChar) != -1)
                {
                    return GetArrangementByHierarchicalName(name);
                }
                else
                {
                    return arrangementLeafs.Find(new FindArrangementName(name).CompareName);
                }
            }
        }

        /// <summary>
        /// Each path segment is matched against every group and arrangement with that name. An
        /// arrangement is returned as soon as its parent is the group reached so far; a matching
        /// group becomes the new parent. Example: "G\V" first finds root group G, then arrangement
        /// V under G. The result is null when nothing matches.
        /// </summary>
        public IArrangement GetArrangementByHierarchicalName(string hierarchicalName)
        {
            lock (syncRoot)
            {
                if (hierarchicalName.IndexOf(Path.DirectorySeparatorChar) == -1)
                {
                    return this.GetArrangementByName(hierarchicalName);
                }

                string[] names = hierarchicalName.Split(Path.DirectorySeparatorChar);
                IArrangementGroup parent = null;
                foreach (string name in names)
                {
                    List<IArrangementGroup> items = GetAllArrangementsByName(name, null);
                    if (items == null)
                        break;
                    foreach (IArrangementGroup item in items)
                    {
                        IArrangement arrangement = item as IArrangement;
                        if (arrangement != null)
                        {
                            if (arrangement.Parent != parent)
                                continue;
                            return arrangement;
                        }
                        else
                        {
                            if (item.Parent == parent)
                            {
                                parent = item;
                                break;
                            }
                        }
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Captures a name so that its CompareName method can serve as the predicate for List.Find
        /// and List.Exists.
        /// </summary>
        private struct FindArrangementName
        {
            private string mName;

            internal FindArrangementName(string name)
            {
                mName = name;
            }

            internal bool CompareName(IArrangement arrangement)
            {
                return arrangement.Name == mName;
            }
        }


        /// <summary>
        /// A plain name returns the first group or arrangement with that name in pre-order.
        /// </summary>
        public IArrangementGroup GetArrangementGroupByName(string name)
        {
            lock (syncRoot)
            {
                if (name.IndexOf(Path.DirectorySeparatorChar) != -1)
                {
                    return GetArrangementGroupByHierarchicalName(name);
                }
                else
                {
                    return new List<IArrangementGroup>(GetAllArrangements()).Find(new FindArrangementGroupName(name).CompareName);
                }
            }
        }

        /// <summary>
        /// namePos counts the segments already consumed; a matching ArrangementGroup is returned
        /// only at the last segment. Example: "A\B\C" descends into A (namePos 2), then into B
        /// (namePos 3), and returns C because 3 equals the segment count.
        /// </summary>
        public IArrangementGroup GetArrangementGroupByHierarchicalName(string hierarchicalName)
        {
            lock (syncRoot)
            {
                if (hierarchicalName.IndexOf(Path.DirectorySeparatorChar) == -1)
                {
                    return GetAllArrangementsByName(hierarchicalName, null)[0]; // never null
                }

                string[] names = hierarchicalName.Split(Path.DirectorySeparatorChar);
                int namePos = 1;
                IArrangementGroup parent = null;
                foreach (string name in names)
                {
                    List<IArrangementGroup> items = GetAllArrangementsByName(name, null);
                    if (items == null)
                        break;
                    foreach (IArrangementGroup item in items)
                    {
                        if (item is ArrangementGroup && item.Parent == parent)
                        {
                            if (namePos != names.Length)
                            {
                                parent = item;
                                ++namePos;
                                break;
                            }
                            return item;
                        }
                    }
                }
                return null;
            }
        }

        private struct FindArrangementGroupName
        {
            private string mName;

            internal FindArrangementGroupName(string name)
            {
                mName = name;
            }

            internal bool CompareName(IArrangementGroup arrangement)
            {
                return arrangement.Name == mName;
            }
        }

        /// <summary>
        /// A name with a separator is resolved as a path into a one-element list, or null when not
        /// found. A plain name is searched in the given list, or in a pre-order snapshot when list
        /// is null.
        /// </summary>
        private List<IArrangementGroup> GetAllArrangementsByName(string name, List<IArrangementGroup> list)
        {
            if (name.IndexOf(Path.DirectorySeparatorChar) != -1)
            {
                IArrangementGroup group = GetArrangementGroupByHierarchicalName(name);
                return group == null ? null : new List<IArrangementGroup>(new IArrangementGroup[] { group });
            }
            else
            {
                if (list == null)
                {
                    list = new List<IArrangementGroup>(GetAllArrangements());
                }
                return list.FindAll(new FindArrangementGroupName(name).CompareName);
            }
        }

        /// <summary>
        /// Raises ArrangementsChanged with the new leaf, and that in turn marks the configuration
        /// dirty.
        /// </summary>
        public IArrangement CreateArrangement(string name)
        {
            lock (syncRoot)
            {
                IArrangement result = CreateArrangementInternal(name);

                ArrangementsChangedEventArgs args = new ArrangementsChangedEventArgs(new List<IArrangement>(new IArrangement[] { result }), null, null, null, true);
                OnArrangementsChanged(args);
                return result;
            }
        }

        /// <summary>
        /// Clear detaches any blocks first. The arrangement is then removed from the leaf list and
        /// from either the roots or its parent group; the event names the parent group only in the
        /// nested case.
        /// </summary>
        public void Delete(IArrangement arrangement)
        {
            if (arrangement == null)
                throw new ArgumentNullException("arrangement");

            if (!arrangementLeafs.Contains(arrangement))
            {
                throw new ArgumentException("Unknown arrangement: '" + arrangement.Name, "'.");
            }

            lock (syncRoot)
            {
                Arrangement impl = (Arrangement)arrangement;
                impl.Clear(); // remove any block (which uses the arrangement)

                arrangementLeafs.Remove(arrangement);
                if (impl.Parent == null)
                {
                    arrangementRoots.Remove(impl);

                    OnArrangementsChanged(new ArrangementsChangedEventArgs(null, new List<IArrangementGroup>(new IArrangement[] { arrangement }), null, null, true));
                }
                else
                {
                    ArrangementGroup parent = (ArrangementGroup)impl.Parent;
                    parent.RemoveSubGroup(impl);
                    OnArrangementsChanged(new ArrangementsChangedEventArgs(
                        null, new List<IArrangementGroup>(new IArrangement[] { arrangement }),
                        null, new List<IArrangementGroup>(new ArrangementGroup[] { parent }), false));
                }
            }
        }

        /// <summary>
        /// creates an arrangement but does not trigger events
        /// </summary>
        private IArrangement CreateArrangementInternal(string name)
        {
            // The duplicate check runs before an empty name is replaced, and it compares only
            // against leaf arrangements, not groups. The new arrangement is always appended at
            // root level.
            if (arrangementLeafs.Exists(new FindArrangementName(name).CompareName))
                throw new DuplicatedNameException("Arrangement '" + name + "' already exists in the current configuration.");

            if (String.IsNullOrEmpty(name))
            {
                name = GenerateArrangementName();
            }

            IArrangement result = new Arrangement(name, this);
            arrangementRoots.Add(result);
            arrangementLeafs.Add(result);
            return result;
        }

        /// <summary>
        /// Returns the first unused name from View_001 up to View_999; "D3" pads with zeros.
        /// Example: with View_001 and View_002 taken the result is View_003. If all 999 are taken
        /// the loop exits with next at 1000 and "View_1000" is returned.
        /// </summary>
        internal string GenerateArrangementName()
        {
            string result;

            int next = 1;
            while (next < 1000)
            {
                if (!arrangementLeafs.Exists(new FindArrangementName(ARRANGEMENT_DEFAULT_PREFIX + next.ToString("D3")).CompareName))
                {
                    break;
                }
                ++next;
            }

            result = ARRANGEMENT_DEFAULT_PREFIX + next.ToString("D3");

            return result;
        }

        /// <summary>
        /// An unknown arrangement throws ArgumentException; any leaf already carrying the name,
        /// including the given arrangement itself, throws DuplicatedNameException.
        /// </summary>
        internal void CheckIfArrangementNameExists(string name, IArrangement arrangement)
        {
            if (!arrangementLeafs.Contains(arrangement))
                throw new ArgumentException("Arrangement was not found", "arrangement");

            if (arrangementLeafs.Exists(new FindArrangementName(name).CompareName))
                throw new DuplicatedNameException("Arrangement " + name + "already exists");
        }

        /// <summary>
        /// Uniqueness is checked only among siblings (the roots when parent is null), and groups
        /// and arrangements count alike.
        /// </summary>
        internal bool IsUniqueLocalName(IArrangementGroup parent, string childNName)
        {
            IEnumerable<IArrangementGroup> subGroups;
            if (parent == null)
                subGroups = this.arrangementRoots;
            else
                subGroups = parent.SubGroups;

            foreach (IArrangementGroup group in subGroups)
            {
                if (group.Name == childNName)
                    return false;
            }
            return true;
        }

        public event EventHandler<ArrangementsChangedEventArgs> ArrangementsChanged;

        /// <summary>
        /// Listeners are notified first, then dirty is set; during Read the event still fires but
        /// the dirty flag stays untouched.
        /// </summary>
        internal void OnArrangementsChanged(ArrangementsChangedEventArgs args)
        {
            if (ArrangementsChanged != null)
                ArrangementsChanged(this, args);

            OnConfigurationDirty();
        }

        #endregion work views

        #region connection management

        /// <summary>
        /// Starts from the device port's id as a model-bucket node and collects connections toward
        /// the hardware bucket. Hardware targets of the used connections become pins, with
        /// duplicates removed through the dictionary. Passed model nodes become device ports,
        /// excluding the start port. Both buckets come from inspector, so this needs a "BDH"
        /// instance.
        /// </summary>
        public void GetDevicePortConnections(IPort devicePort, out IEnumerable<IPin> connectorPins, out IEnumerable<IPort> devicePorts)
        {
            IBucket moduleBucket = inspector.GetBucket(BucketType.Model);
            IBucket hwBucket = inspector.GetBucket(BucketType.Hardware);

            INode moduleFirstNode = moduleBucket.CreateNodeObject(((ICorePort)devicePort).GetId());
            List<NodeConnection> moduleUsedConnections = new List<NodeConnection>();
            IEnumerable<INode> passedModuleNodes = Inspector.CollectConnection(moduleBucket, hwBucket, false, new List<INode>(new INode[] { moduleFirstNode }), ref moduleUsedConnections);
            Dictionary<IPin, bool> foundPins = new Dictionary<IPin, bool>();
            foreach (NodeConnection connection in moduleUsedConnections)
                foreach (INode node in connection.TargetNodes)
                    if (node.Parent == hwBucket)
                    {
                        IPin pin = FindPin(node.Id);
                        if (pin != null)
                            foundPins[pin] = true;
                    }


            List<IPort> foundPorts = new List<IPort>();
            foreach (INode node in passedModuleNodes)
            {
                if (node.Parent == moduleBucket)
                {
                    ICorePort port = subComponents[ComponentType.DeviceTopology].GetInnerPort(node.Id);
                    if (port != null && port != devicePort)
                        foundPorts.Add(port);
                }
            }
            connectorPins = foundPins.Keys;
            devicePorts = foundPorts;
        }

        /// <summary>
        /// Mirror of GetDevicePortConnections that starts from a hardware pin. Model targets of the
        /// used connections become device ports with duplicates removed, and passed hardware nodes
        /// become pins other than the starting one.
        /// </summary>
        public void GetConnectorPinConnections(IPin connectorPin, out IEnumerable<IPin> connectorPins, out IEnumerable<IPort> devicePorts)
        {
            IBucket hwBucket = inspector.GetBucket(BucketType.Hardware);
            IBucket moduleBucket = inspector.GetBucket(BucketType.Model);

            INode moduleFirstNode = hwBucket.CreateNodeObject(connectorPin.Id);
            List<NodeConnection> moduleUsedConnections = new List<NodeConnection>();
            IEnumerable<INode> passedModuleNodes = Inspector.CollectConnection(hwBucket, moduleBucket, true, new List<INode>(new INode[] { moduleFirstNode }), ref moduleUsedConnections);
            Dictionary<IPort, bool> foundPorts = new Dictionary<IPort, bool>();
            foreach (NodeConnection connection in moduleUsedConnections)
                foreach (INode node in connection.TargetNodes)
                    if (node.Parent == moduleBucket)
                    {
                        IPort port = subComponents[ComponentType.DeviceTopology].GetInnerPort(node.Id);
                        if (port != null)
                            foundPorts[port] = true;
                    }

            List<IPin> foundPins = new List<IPin>();
            foreach (INode node in passedModuleNodes)
            {
                if (node.Parent == hwBucket)
                {
                    IPin pin = FindPin(node.Id);
                    if (pin != null && pin != connectorPin)
                        foundPins.Add(pin);
                }
            }
            devicePorts = foundPorts.Keys;
            connectorPins = foundPins;
        }

        /// <summary>
        /// Linear search over every pin of every channel in the hardware component; the first id
        /// match wins and null means no pin has that id.
        /// </summary>
        private IPin FindPin(string id)
        {
            foreach (IChannel channel in ((IHwConfigurationComponent)subComponents[ComponentType.HardwareTopology]).AllChannels)
                foreach (IPin pin in channel.Pins)
                    if (pin.Id == id)
                        return pin;
            return null;
        }
        #endregion connection management

        #region signal generation chain management

        /// <summary>
        /// Delegates to the component named by the tree item; the new block is not added to the
        /// configuration and no event is raised here.
        /// </summary>
        public IBlock CreateBlock(ITreeItem treeItem)
        {
            if (treeItem == null)
                throw new ArgumentNullException("treeItem");

            lock (syncRoot)
            {
                return subComponents[treeItem.Component].CreateBlock(treeItem);
            }
        }

        public void Delete(IBlock block) { }
        /// <summary>
        /// Order matters: the block is removed from working views first, then its links are deleted
        /// from a snapshot list returned by GetLinksFromBlock, and finally the owning component
        /// deletes the block.
        /// </summary>
        private List<ISignalChainElement> DeleteBlock(IBlock block)
        {
            List<ISignalChainElement> removedElements = new List<ISignalChainElement>();

            // delete the block from all working views first
            foreach (var workingView in this.arrangementLeafs)
            {
                workingView.Remove(block);
            }
            // delete all conncted links (to/from this block)
            foreach (ILink linkToRemove in GetLinksFromBlock(block))
            {
                linkManager.DeleteLinkInternal(linkToRemove);
                removedElements.Add(linkToRemove);
            }
            // delete this block
            subComponents[block.Component].DeleteBlock(block);
            return removedElements;
        }

        public IBlockCollection GetBlockCollection(ISystemConfigurationComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            // The component must be an ICoreSystemConfigurationComponent, otherwise the cast
            // throws, and its type must have a collection or the lookup throws
            // KeyNotFoundException.
            return blockCollections[((ICoreSystemConfigurationComponent)component).ComponentType];
        }

        private void BlocksMovedEventListener(object sender, BlocksMovedEventArgs e)
        {
            // Reordering blocks in a collection counts as an edit and only sets the dirty flag.
            OnConfigurationDirty();
        }

        /// <summary>
        /// Is raised whenever signal chain elements are added or removed from the current configuration.
        /// </summary>
        public event EventHandler<ConfigurationElementsChangedEventArgs> ConfigurationElementsChanged;

        /// <summary>
        /// Is only called if elements have been edited regarding to he definition above.
        /// </summary>
        /// <param name="args"></param>
        protected void OnConfigurationElementsChanges(ConfigurationElementsChangedEventArgs args)
        {
            // Listeners are told, and the dirty flag is set, only when at least one of the six
            // lists is non-empty, so adds and removes that change nothing stay silent.
            if (args.AddedPorts.Count > 0 || args.RemovedPorts.Count > 0 || args.CreatedBlocks.Count > 0 || args.DeletedBlocks.Count > 0 || args.CreatedLinks.Count > 0 || args.DeletedLinks.Count > 0)
            {
                if (ConfigurationElementsChanged != null)
                    ConfigurationElementsChanged(this, args);

                OnConfigurationDirty();
            }
        }

        public event EventHandler<ArrangementItemsChangedEventArgs> ArrangementItemsChanged;

        /// <summary>
        /// Listeners are notified first and the configuration is then marked dirty.
        /// </summary>
        internal void OnArrangementItemsChanged(ArrangementItemsChangedEventArgs args)
        {
            if (ArrangementItemsChanged != null)
                ArrangementItemsChanged(this, args);
            OnConfigurationDirty();
        }

        #endregion signal generation chain management

        #region link management

        /// <summary>
        /// <para>Checks if either a link need to be created, or a previous creation is possible according
        /// to dSPACEs mapping rules. Returns a value of LinkState.Error if it is not possible to map
        /// these two ports. The combination of ports can be used with ICore.CreateLink.
        /// </para>
        /// <para>This method does not need to be followed by a call of ICore.CreateLink if return
        /// Value is out of LinkState.Ignored, LinkState.Error or LinkState.New. Othwise it is<br/>
        /// necessary to call ICore.CreateLink to create the new link.
        /// </para>
        /// </summary>
        /// <param name="outerPort">The first port of the link</param>
        /// <param name="innerPort">The second port of the link</param>
        /// <returns>The state of the link</returns>
        public LinkState CheckPortCombination(IPort outerPort, IPort innerPort)
        {
            // Rejected for "PSSC" before the argument checks. Both ports must be ICorePort or the
            // casts throw; SwapPortsIfNecessary then normalizes their order, so callers may pass
            // the pair either way round.
            if(applicationType == "PSSC")
                throw new InvalidOperationException("Links not supported in application of type 'configuration'");

            if (outerPort == null)
                throw new ArgumentNullException("outerPort");

            if (innerPort == null)
                throw new ArgumentNullException("innerPort");

            lock (syncRoot)
            {
                ICorePort coreInnerPort = (ICorePort)innerPort;
                ICorePort coreOuterPort = (ICorePort)outerPort;
                SwapPortsIfNecessary(ref coreInnerPort, ref coreOuterPort);
                ICoreCompositeLinkState nstate = linkManager.CheckPortCombination(coreInnerPort, coreOuterPort, null);
                return nstate.CombinedState;
            }
        }

        /// <summary>
        /// <para>Checks if either a link need to be created, or a previous creation is possible according
        /// to dSPACEs mapping rules. Returns a value of LinkState.Error if it is not possible to map
        /// these two ports. The combination of ports can be used with ICore.CreateLink.
        /// </para>
        /// <para>This method does not need to be followed by a call of ICore.CreateLink if return
        /// Value is out of LinkState.Ignored, LinkState.Error or LinkState.New. Othwise it is<br/>
        /// necessary to call ICore.CreateLink to create the new link.
        /// </para>
        /// </summary>
        /// <param name="outerPort">The first port of the link</param>
        /// <param name="innerPort">The second port of the link</param>
        /// <returns>The state of the link</returns>
        public ILinkStateInformation CheckPortCombination(IPort outerPort, IPort innerPort, ILink ignoreLink)
        {
            if (applicationType == "PSSC")
                throw new InvalidOperationException("Links not supported in application of type 'configuration'");

            if (outerPort == null)
                throw new ArgumentNullException("outerPort");

            if (innerPort == null)
                throw new ArgumentNullException("innerPort");

            lock (syncRoot)
            {
                ICorePort coreInnerPort = (ICorePort)innerPort;
                ICorePort coreOuterPort = (ICorePort)outerPort;
                SwapPortsIfNecessary(ref coreInnerPort, ref coreOuterPort);
                ICoreCompositeLinkState nstate = linkManager.CheckPortCombination(coreInnerPort, coreOuterPort, ignoreLink);

                // copy all information to a public representative
                List<string> list = new List<string>();
                // The core messages are reduced to their texts and returned with the combined
                // state in a separate public object.
                foreach (ICoreMessageContainer msg in nstate.StateInformation)
                {
                    list.Add(msg.MessageText);
                }
                return new LinkStateInforamtion(nstate.CombinedState, list);
            }
        }

        /// <summary>
        /// Unlike CheckPortCombination, no application type check is made here. The pair is
        /// normalized like the checks, and the created link is announced through
        /// ConfigurationElementsChanged.
        /// </summary>
        public ILink CreateLink(IPort innerPort, IPort outerPort)
        {
            if (outerPort == null)
                throw new ArgumentNullException("outerPort");

            if (innerPort == null)
                throw new ArgumentNullException("innerPort");

            lock (syncRoot)
            {
                if (linkManager != null)
                {
                    ICorePort coreInnerPort = innerPort as ICorePort;
                    ICorePort coreOuterPort = outerPort as ICorePort;
                    SwapPortsIfNecessary(ref coreInnerPort, ref coreOuterPort);
                    ILink link = linkManager.CreateLink(coreInnerPort, coreOuterPort, true);
                    ConfigurationElementsChangedEventArgs args = new ConfigurationElementsChangedEventArgs(new List<ISignalChainElement>(new ISignalChainElement[] { link }), null);
                    OnConfigurationElementsChanges(args);
                    return link;
                }
            }
            return null;
        }

        public void Delete(ILink link)
        {
            if (link == null)
                throw new ArgumentNullException("link");

            lock (syncRoot)
            {
                // The link is removed by linkManager, then announced as removed;
                // OnConfigurationElementsChanges decides whether that reaches listeners and the
                // dirty flag.
                linkManager.DeleteLinkInternal(link);
                ConfigurationElementsChangedEventArgs args = new ConfigurationElementsChangedEventArgs(null, new List<ISignalChainElement>(new ISignalChainElement[] { link }));
                OnConfigurationElementsChanges(args);
            }
        }

        /// <summary>
        /// Swaps only when the port passed as outer is an inner port and the one passed as inner is
        /// not. Example: if both are inner ports, or both outer, the order stays as given.
        /// </summary>
        private static void SwapPortsIfNecessary(ref ICorePort innerPort, ref ICorePort outerPort)
        {
            if (outerPort.IsInnerPort && !innerPort.IsInnerPort)
            {
                ICorePort tmp = innerPort;
                innerPort = outerPort;
                outerPort = tmp;
            }
        }
        #endregion link management

        #region event controlling

        /// <summary>
        /// Is raised when trees have changed
        /// </summary>
        public event EventHandler<TreesChangedEventArgs> TreesChanged;

        protected void OnTreesChanged(TreesChangedEventArgs args)
        {
            if (TreesChanged != null)
                TreesChanged(this, args);
        }

        /// <summary>
        /// Topology changes set the dirty flag before the tree event is forwarded.
        /// </summary>
        private void TopologyChangedEventListener(object sender, TreesChangedEventArgs args)
        {
            OnConfigurationDirty();
            OnTreesChanged(args);
        }

        /// <summary>
        /// Is raised when a block has changed, eg parameters.
        /// </summary>
        public event EventHandler<BlockChangedEventArgs> BlockChanged;

        // Raise the BlockChange event
        protected void OnBlockChanged(BlockChangedEventArgs args)
        {
            if (BlockChanged != null)
                BlockChanged(this, args);
        }

        // React on a change of the block configuration from specific component
        private void ConfigurationChangedEventListener(object sender, BlockChangedEventArgs args)
        {
            // configurations are only created in implementation
            if (ApplicationType == "PSSC")
            {
              // In "PSSC" there is no configuration bookkeeping, so the change is forwarded as it
              // is.
              OnBlockChanged(args);
              return;
            }

            ISubBlock block = args.Block;
            // Changes to blocks outside the configuration are dropped entirely, and for them not
            // even BlockChanged is raised.
            if (!configurationBlocks.ContainsKey(block))
                return;

            List<IPort> newPorts = new List<IPort>();
            List<IPort> deletedPorts = new List<IPort>();
            List<ISignalChainElement> addedPorts = new List<ISignalChainElement>();
            List<ISignalChainElement> removedPorts = new List<ISignalChainElement>();

            // If ports were added or removed w must update configuration
            if ((args.BlockModifications & BlockModification.AddedPorts) == BlockModification.AddedPorts)
            {
                // The port list is only scanned when the AddedPorts flag is set, and that pass
                // handles both added and deleted ports.
                foreach (IPort port in args.ModifiedPorts)
                {
                    switch (args.GetModificationType(port))
                    {
                        case PortModification.AddPort:
                            newPorts.Add(port);
                            break;
                        case PortModification.DeletePort:
                            deletedPorts.Add(port);
                            break;
                    }
                }

                foreach (IPort port in newPorts)
                    addedPorts.AddRange(AddToConfigurationInternal(port));

                foreach (IPort port in deletedPorts)
                    removedPorts.AddRange(RemoveFromConfigurationInternal(port));
            }

            // If parent blocks of a port have changed we must adapt the configuration accordingly (needed for parallel blocks)
            if ((args.BlockModifications & BlockModification.ModifiedParents) == BlockModification.ModifiedParents)
            {
                // Every configured port under the block is compared between its live owner and the
                // owner recorded in configurationBlocks. A mismatch is handled by removing and
                // re-adding the port, which may also remove or add the blocks around it.
                foreach (IPort port in GetPortsFromSubBlock(block, true))
                {
                    if (configurationPorts.ContainsKey(port))
                    {
                        ISubBlock newParentBlock = GetContainingBlock(port);
                        ISubBlock configParentBlock = FindContainingBlockInConfiguration(port);
                        if (newParentBlock != configParentBlock)
                        {
                            removedPorts.AddRange(RemoveFromConfigurationInternal(port));
                            addedPorts.AddRange(AddToConfigurationInternal(port));
                        }
                    }
                }
                // Remove ports from both lists if they have been deleted and added,
                // these ports have been re-parented - no events are needed
                List<ISignalChainElement> removeFromBoth = new List<ISignalChainElement>();
                // Elements reported as both removed and added cancel out. Example: port P moving
                // from sub-block S1 to S2 appears in both lists and disappears from the event,
                // while an emptied S1 still shows as removed.
                foreach (ISignalChainElement element in addedPorts)
                {
                    if (removedPorts.Contains(element))
                        removeFromBoth.Add(element);
                }
                foreach (ISignalChainElement element in removeFromBoth)
                {
                    addedPorts.Remove(element);
                    removedPorts.Remove(element);
                }
            }

            // Raised after both passes, so a re-parented port is announced as one combined change
            // instead of two.
            OnConfigurationElementsChanges(new ConfigurationElementsChangedEventArgs(addedPorts, removedPorts));

            // check the stored arrangements
            if (newPorts.Count > 0 || deletedPorts.Count > 0)
            {
                // Only arrangements holding the affected main block are updated, and only with the
                // ports from the AddedPorts pass, not with re-parented ones.
                IBlock mainBlock = GetMainBlock(block);
                foreach (Arrangement arrangement in arrangementLeafs)
                {
                    if (arrangement.Blocks.Contains(mainBlock))
                        arrangement.ModifyPorts(newPorts, deletedPorts);
                }
            }

            // BlockChanged is raised for configured blocks after the configuration and
            // arrangements have been updated, and the dirty flag is set last.
            OnBlockChanged(args);
            OnConfigurationDirty();
        }
        #endregion event controlling

        #region serialization
        /// <summary>
        /// Raises when links have been added or removed.
        /// </summary>
        public event EventHandler<LinksChangedEventArgs> LinksChanged;

        internal void OnLinksChanged(LinksChangedEventArgs args)
        {
            if (LinksChanged != null)
                LinksChanged(this, args);
        }

        /// <summary>
        /// Read migrates every node to at least REQUIRED_VERSION, rejects anything above
        /// PROVIDED_VERSION and warns about anything below it, while Write stamps PROVIDED_VERSION.
        /// Example: a node still at version 2 after migration loads with a pre-save warning;
        /// version 4 is refused.
        /// </summary>
        private static int REQUIRED_VERSION = 2;
        private static int PROVIDED_VERSION = 3;

        /// <summary>
        /// Holds syncRoot for the whole load: it migrates and version-checks the node, discards the
        /// current configuration, reads the four child nodes in order, then announces everything
        /// that was loaded.
        /// </summary>
        public void Read(ICoreSerializeNode sysConfigNode)
        {
            lock (syncRoot)
            {
                // Blocks OnConfigurationDirty during the load. loading is reset on success and
                // when the load fails, so later edits raise the dirty event again.
                loading = true;

                // 1. I don't know if we really have something to migrate, so I call the migration
                // function first
                sysConfigNode = new SysConfigMigrator().MigrateItem(REQUIRED_VERSION, sysConfigNode);

                // 2. Is this version newer than what we provided?
                if (sysConfigNode.Version > PROVIDED_VERSION)
                {
                    using (MessageWrapper mw = new MessageWrapper(MAIN_MODULE_NUMBER, SUB_MODULE_NUMBER, COMPONENT_NAME))
                    {
                        mw.Submit(new ConfigurationFileTooNewError());
                    }
                    // loading is reset before throwing so that later edits can raise the dirty
                    // event again.
                    loading = false;
                    throw new SystemConfigurationException(string.Format("Configuration file too new."));
                }

                // Did we migration?
                if (sysConfigNode.Version < PROVIDED_VERSION)
                {
                    using (MessageWrapper mw = new MessageWrapper(MAIN_MODULE_NUMBER, SUB_MODULE_NUMBER, COMPONENT_NAME))
                    {
                        mw.Submit(new MigrationPreSaveWarning());
                    }
                }

                // The old configuration is torn down first, raising removal events, and the flag
                // is then set so that the loaded elements belong to a live configuration.
                RemoveConfiguration();
                configurationExists = true;
                try
                {
                    // Positions are fixed and match Write: components, configuration (ports and
                    // links), block collections, working views. Ports and links can only be
                    // resolved after the components have read their trees.
                    ReadComponentsNode(sysConfigNode.Nodes.Item(0));
                    ReadConfigurationNode(sysConfigNode.Nodes.Item(1));
                    ReadBlockCollectionsNode(sysConfigNode.Nodes.Item(2));
                    ReadWorkingViewsNode(sysConfigNode.Nodes.Item(3));
                }
                catch (Exception e)
                {
                    using (MessageWrapper mw = new MessageWrapper(MAIN_MODULE_NUMBER, SUB_MODULE_NUMBER, COMPONENT_NAME))
                    {
                        mw.Submit(new LoadConfigFailed());
                    }
                    // On failure the partly read state is kept; the flag is reset before the
                    // rethrow.
                    loading = false;
                    throw e;
                }
                // OnConfigurationLoaded runs while loading is still true, so its events do not set
                // dirty; only afterwards are loading and dirty cleared.
                OnConfigurationLoaded();
                loading = false;
                dirty = false;
            }
        }

        // read all subcomponents
        const string NODE_CONFIG = "Configuration";
        /// <summary>
        /// These node and attribute names are shared by Read and Write, so renaming any of them
        /// makes existing files unreadable.
        /// </summary>
        const string ATTRIBUTE_CONFIG_TYPE = "type";

        const string NODE_LINKS = "Links";
        const string NODE_LINK = "Link";
        const string NODE_PORTS = "Ports";
        const string NODE_PORT = "Port";
        const string ELEMENT_LINK_INNERPORT = "InnerPort";
        const string ELEMENT_LINK_OUTERPORT = "OuterPort";
        const string ATTRIBUT_LINK_PORT_ID = "id";
        const string ATTRIBUT_LINK_PORT_TYPE = "componentType";

        const string NODE_COMPONENTS = "Components";
        const string NODE_COMPONENT = "Component";
        const string ATTRIBUTE_COMPONENT_TYPE = "type";

        const string NODE_BLOCKCOLLECTIONS = "BlockCollections";
        const string NODE_BLOCKCOLLECTION = "BlockCollection";
        const string ATTRIBUTE_BLOCKCOLLECTION_TYPE = "componentType";

        /// <summary>
        /// Each child names its component through the type attribute, which is parsed with
        /// Enum.Parse. The component must exist and implement ICoreSerialize. Any failure submits a
        /// message naming the type (empty when the attribute itself is missing) and is rethrown,
        /// which stops the whole load.
        /// </summary>
        private void ReadComponentsNode(ICoreSerializeNode componentsNode)
        {
            foreach (ICoreSerializeNode node in componentsNode.Nodes)
            {
                string componentType = string.Empty;
                try
                {
                    componentType = node.Attributes.Item(ATTRIBUTE_COMPONENT_TYPE).Value;
                    ((ICoreSerialize)subComponents[(ComponentType)Enum.Parse(typeof(ComponentType), componentType)]).Read(node);
                }
                catch (Exception _e)
                {
                    using (MessageWrapper mw = new MessageWrapper(MAIN_MODULE_NUMBER, SUB_MODULE_NUMBER, COMPONENT_NAME))
                    {
                        mw.Submit(new LoadSubConfigFailed(componentType));
                    }
                    throw _e;
                }
            }
        }

        const string NODE_WORKINGVIEWS = "WorkingViews";
        const string NODE_WORKINGVIEW_GROUP = "WorkingViewGroup";
        const string NODE_WORKINGVIEW = "WorkingView";
        const string ATTRIBUTE_WORKINGVIEW_NAME = "name";

        /// <summary>
        /// The first child lists configured ports and the second lists links. Ports are re-added
        /// without events, so their blocks are rebuilt too, and unresolved ports are skipped. A
        /// link is created only when both of its ports resolve.
        /// </summary>
        private void ReadConfigurationNode(ICoreSerializeNode configNode)
        {
            try
            {
                // read ports
                foreach (ICoreSerializeNode node in configNode.Nodes.Item(0).Nodes)
                {
                    ICoreSerializeAttribute idAttribute = node.Attributes.Item(ATTRIBUT_LINK_PORT_ID);
                    ICoreSerializeAttribute componentAttribute = node.Attributes.Item(ATTRIBUT_LINK_PORT_TYPE);
                    IPort port = GetPort(idAttribute.Value, componentAttribute.Value);
                    if (port != null)
                        AddToConfigurationInternal(port);
                }
                // read links
                foreach (ICoreSerializeNode node in configNode.Nodes.Item(1).Nodes)
                {
                    // read innerport
                    ICoreSerializeElement innerPortNode = node.Elements.Item(ELEMENT_LINK_INNERPORT);
                    ICoreSerializeAttribute innerPortIdAttribute = innerPortNode.Attributes.Item(ATTRIBUT_LINK_PORT_ID);
                    ICoreSerializeAttribute innerPortComponentAttribute = innerPortNode.Attributes.Item(ATTRIBUT_LINK_PORT_TYPE);
                    ICorePort innerPort = GetPort(innerPortIdAttribute.Value, innerPortComponentAttribute.Value);
                    // read outerport
                    ICoreSerializeElement outerPortNode = node.Elements.Item(ELEMENT_LINK_OUTERPORT);
                    ICoreSerializeAttribute outerPortIdAttribute = outerPortNode.Attributes.Item(ATTRIBUT_LINK_PORT_ID);
                    ICoreSerializeAttribute outerPortComponentAttribute = outerPortNode.Attributes.Item(ATTRIBUT_LINK_PORT_TYPE);
                    ICorePort outerPort = GetPort(outerPortIdAttribute.Value, outerPortComponentAttribute.Value);
                    if (innerPort != null && outerPort != null)
                        linkManager.CreateLink(innerPort, outerPort, false);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Each collection child names its component type; it is parsed and handed to the matching
        /// BlockCollection, whose missing key or cast failure aborts the load.
        /// </summary>
        private void ReadBlockCollectionsNode(ICoreSerializeNode blockCollectionsNode)
        {
            try
            {
                foreach (ICoreSerializeNode collectionNode in blockCollectionsNode.Nodes)
                {
                    string componentType = collectionNode.Attributes.Item(ATTRIBUTE_BLOCKCOLLECTION_TYPE).Value;
                    ComponentType type = (ComponentType)Enum.Parse(typeof(ComponentType), componentType);
                    ((ICoreSerialize)blockCollections[type]).Read(collectionNode);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Root children are read by element name: groups read their own content, and arrangements
        /// are added to both the root and leaf lists. Children with any other name are ignored.
        /// </summary>
        private void ReadWorkingViewsNode(ICoreSerializeNode workingViewsNode)
        {
            try
            {
                foreach (ICoreSerializeNode node in workingViewsNode.Nodes)
                {
                    if (node.Name.Equals(NODE_WORKINGVIEW_GROUP))
                    {
                        ArrangementGroup group = new ArrangementGroup(node.Attributes.Item(ATTRIBUTE_WORKINGVIEW_NAME).Value, null, this);
                        group.Read(node);
                        arrangementRoots.Add(group);
                    }
                    else if (node.Name.Equals(NODE_WORKINGVIEW))
                    {
                        Arrangement arrangement = new Arrangement(node.Attributes.Item(ATTRIBUTE_WORKINGVIEW_NAME).Value, this);
                        arrangement.Read(node);
                        arrangementRoots.Add(arrangement);
                        arrangementLeafs.Add(arrangement);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The inner ports of the named component are tried first, then its outer ports; null means
        /// neither lookup found the id, and an unknown component name makes Enum.Parse throw.
        /// </summary>
        private ICorePort GetPort(string portId, string componentName)
        {
            ICoreSystemConfigurationComponent component = GetComponent((ComponentType)Enum.Parse(typeof(ComponentType), componentName)) as ICoreSystemConfigurationComponent;
            IPort result = component.GetInnerPort(portId);
            if (result == null)
                result = component.GetOuterPort(portId);
            return result as ICorePort;
        }

        /// <summary>
        /// Reports every configured block, port and link as added in one event, then every
        /// arrangement, then the ports of each arrangement that has any, so listeners can rebuild
        /// their views from nothing.
        /// </summary>
        private void OnConfigurationLoaded()
        {
            List<ISignalChainElement> addedPorts = new List<ISignalChainElement>();
            foreach (ISubBlock block in configurationBlocks.Keys)
                addedPorts.Add(block);
            foreach (IPort port in configurationPorts.Keys)
                addedPorts.Add(port);
            foreach (ILink link in linkManager.Links)
                addedPorts.Add(link);

            OnConfigurationElementsChanges(new ConfigurationElementsChangedEventArgs(addedPorts, null));
            OnArrangementsChanged(new ArrangementsChangedEventArgs(GetAllArrangements(), null, null, null, true));
            foreach (IArrangement arrangement in arrangementLeafs)
            {
                if (arrangement.Ports.Count > 0)
                    OnArrangementItemsChanged(new ArrangementItemsChangedEventArgs(arrangement, arrangement.Ports, null));
            }
        }

        /// <summary>
        /// Stamps the version and application type, then writes the four children in the order Read
        /// expects. dirty is cleared only when all four succeed; any failure submits a message and
        /// rethrows.
        /// </summary>
        public void Write(ICoreSerializeNode node)
        {
            lock (syncRoot)
            {
                node.Version = PROVIDED_VERSION;
                node.Attributes.Create(ATTRIBUTE_CONFIG_TYPE).Value = applicationType;

                try
                {
                    node.Nodes.Add(WriteComponents());
                    node.Nodes.Add(WriteConfiguration());
                    node.Nodes.Add(WriteBlockCollecions());
                    node.Nodes.Add(WriteWorkingViews());
                    dirty = false;
                }
                catch (Exception e)
                {
                    using (MessageWrapper mw = new MessageWrapper(MAIN_MODULE_NUMBER, SUB_MODULE_NUMBER, COMPONENT_NAME))
                    {
                        mw.Submit(new SaveConfigFailed());
                    }
                    throw e;
                }
            }
        }

        /// <summary>
        /// A failing component is reported and skipped rather than aborting the save, which leaves
        /// its possibly partial node in place; components without ICoreSerialize are left out.
        /// </summary>
        private ICoreSerializeNode WriteComponents()
        {
            ICoreSerializeNode componentsNode = new CoreSerializeNodeClass(NODE_COMPONENTS);
            foreach (ICoreSystemConfigurationComponent subCore in subComponents.Values)
            {
                try
                {
                    ICoreSerialize serializer = subCore as ICoreSerialize;
                    if (serializer != null)
                    {
                        ICoreSerializeNode componentNode = componentsNode.Nodes.Create(NODE_COMPONENT);
                        componentNode.Attributes.Create(ATTRIBUTE_COMPONENT_TYPE).Value = subCore.ComponentType.ToString();
                        serializer.Write(componentNode);
                    }
                }
                catch (Exception)
                {
                    using (MessageWrapper mw = new MessageWrapper(MAIN_MODULE_NUMBER, SUB_MODULE_NUMBER, COMPONENT_NAME))
                    {
                        mw.Submit(new SaveSubConfigFailed(subCore.ComponentType.ToString()));
                    }
                }
            }
            return componentsNode;
        }

        /// <summary>
        /// Each port is stored as its id plus the component type of its main block, the same pair
        /// GetPort resolves on load; links store such a pair for each end.
        /// </summary>
        private ICoreSerializeNode WriteConfiguration()
        {
            ICoreSerializeNode node = new CoreSerializeNodeClass(NODE_CONFIG);

            ICoreSerializeNode portsNode = node.Nodes.Create(NODE_PORTS);
            foreach (ICorePort port in configurationPorts.Keys)
            {
                ICoreSerializeNode portNode = portsNode.Nodes.Create(NODE_PORT);
                portNode.Attributes.Create(ATTRIBUT_LINK_PORT_ID).Value = port.GetId();
                portNode.Attributes.Create(ATTRIBUT_LINK_PORT_TYPE).Value = port.MainBlock.Component.ToString();
            }

            ICoreSerializeNode linksNode = node.Nodes.Create(NODE_LINKS);
            foreach (Mapping link in linkManager.Links)
            {
                ICoreSerializeNode linkNode = linksNode.Nodes.Create(NODE_LINK);

                ICoreSerializeElement innerPortNode = linkNode.Elements.Create(ELEMENT_LINK_INNERPORT);
                innerPortNode.Attributes.Create(ATTRIBUT_LINK_PORT_ID).Value = ((ICorePort)link.InnerPort).GetId();
                innerPortNode.Attributes.Create(ATTRIBUT_LINK_PORT_TYPE).Value = ((ICorePort)link.InnerPort).MainBlock.Component.ToString();

                ICoreSerializeElement outerPortNode = linkNode.Elements.Create(ELEMENT_LINK_OUTERPORT);
                outerPortNode.Attributes.Create(ATTRIBUT_LINK_PORT_ID).Value = ((ICorePort)link.OuterPort).GetId();
                outerPortNode.Attributes.Create(ATTRIBUT_LINK_PORT_TYPE).Value = ((ICorePort)link.OuterPort).MainBlock.Component.ToString();
            }

            return node;
        }

        /// <summary>
        /// Writes the collection of every created component in enum key order; each collection must
        /// implement ICoreSerialize or the cast throws.
        /// </summary>
        private ICoreSerializeNode WriteBlockCollecions()
        {
            ICoreSerializeNode node = new CoreSerializeNodeClass(NODE_BLOCKCOLLECTIONS);
            foreach (ICoreSystemConfigurationComponent subCore in subComponents.Values)
            {
                ICoreSerializeNode collectionNode = node.Nodes.Create(NODE_BLOCKCOLLECTION);
                collectionNode.Attributes.Create(ATTRIBUTE_BLOCKCOLLECTION_TYPE).Value = subCore.ComponentType.ToString();
                ((ICoreSerialize)blockCollections[subCore.ComponentType]).Write(collectionNode);
            }
            return node;
        }

        /// <summary>
        /// Only root elements are written here, and nested ones are left to their group's own
        /// Write. The element kind is decided by comparing the topology class name with the
        /// ArrangementElementType names, and other kinds are skipped.
        /// </summary>
        private ICoreSerializeNode WriteWorkingViews()
        {
            ICoreSerializeNode workingViewsNode = new CoreSerializeNodeClass(NODE_WORKINGVIEWS);
            foreach (IArrangementGroup element in arrangementRoots)
            {
                if (((ITopologyElement)element).GetTopologyClass().Name.Equals(ArrangementElementType.Arrangement.ToString()))
                {
                    IArrangement arrangement = (IArrangement)element;
                    ICoreSerializeNode arrangementNode = workingViewsNode.Nodes.Create(NODE_WORKINGVIEW);
                    arrangementNode.Attributes.Create(ATTRIBUTE_WORKINGVIEW_NAME).Value = arrangement.Name;
                    ((ICoreSerialize)arrangement).Write(arrangementNode);
                }
                else if (((ITopologyElement)element).GetTopologyClass().Name.Equals(ArrangementElementType.ArrangementGroup.ToString()))
                {
                    ICoreSerializeNode arrangementNode = workingViewsNode.Nodes.Create(NODE_WORKINGVIEW_GROUP);
                    arrangementNode.Attributes.Create(ATTRIBUTE_WORKINGVIEW_NAME).Value = element.Name;
                    ((ICoreSerialize)element).Write(arrangementNode);
                }
            }
            return workingViewsNode;
        }
        #endregion serialization
    }
}
