namespace torneTec.HostCoreServer.HWSystem
{
    using System;

    /// <summary>
    /// Wrapper structure, as without it we'd have arrays which require special data handling in COM/VBA
    /// </summary>
    public struct HWTypeFileStruct
    {
        /// <summary>
        /// Pairs a type name with the library file that holds the type; immutable once built.
        /// </summary>
        private readonly string type;

        public string Type
        {
            get
            {
                return this.type;
            }
        }
        private readonly string fileName;

        public string FileName
        {
            get
            {
                return this.fileName;
            }
        }

        /// <summary>
        /// A default instance has both strings null.
        /// </summary>
        public HWTypeFileStruct(string type, string fileName)
        {
            this.type = type;
            this.fileName = fileName;
        }
    }

    /// <summary>
    /// Represents one part of a multi-channel port.
    /// Since there can be net structures with more than one channel and ports can enter/leave via both CPs
    /// and I/O connectors, these pieces are unified into one structure that can be handed over to stub file
    /// generation.
    /// </summary>
    [CLSCompliant(false)]
    public struct MCComponentPart
    {
        /// <summary>
        /// The mc module.
        /// </summary>
        private IComputationNode mcModule;

        /// <summary>
        /// Name of the component part.
        /// </summary>
        private string name;

        /// <summary>
        /// Base path of the component part. This is the parent to which a I/O connector can be added.
        /// </summary>
        private string baseFunc;

        /// <summary>
        /// Type-based name of the net model instance.
        /// </summary>
        private string typeName;

        /// <summary>
        /// Pin number on the affine CP.
        /// </summary>
        private uint startPinNo;

        /// <summary>
        /// Name adjusment index. Should be 0 for CPs and the index of the connection to the CP for I/O
        /// connectors.
        /// </summary>
        private uint nameIndex;

        /// <summary>
        /// Number of channels the port consumes.
        /// </summary>
        private uint numberOfChannels;

        /// <summary>
        /// Position of the port on the affine CP (to allow for proper detection of affine/conflicting I/O
        /// connectors).
        /// </summary>
        private uint startChan;

        /// <summary>
        /// The signal type of the ports.
        /// </summary>
        private torneTec.HostCoreServer.SystemConfiguration.PortType sigType;

        /// <summary>
        /// The signal direction of the ports.
        /// </summary>
        private torneTec.HostCoreServer.SystemConfiguration.PortDirection sigDir;

        #region Properties (10)

        /// <summary>
        /// Gets or sets the mc module.
        /// </summary>
        /// <value>The mc module.</value>
        public IComputationNode McModule
        {
            get { return this.mcModule; }
            set { this.mcModule = value; }
        }

        /// <summary>
        /// Gets or sets the name of the.
        /// </summary>
        /// <value>The name of the.</value>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the base func.
        /// </summary>
        /// <value>The base func.</value>
        public string BaseFunc
        {
            get { return this.baseFunc; }
            set { this.baseFunc = value; }
        }

        /// <summary>
        /// Gets or sets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        public string TypeName
        {
            get { return this.typeName; }
            set { this.typeName = value; }
        }

        /// <summary>
        /// Gets or sets the start pin no.
        /// </summary>
        /// <value>The start pin no.</value>
        public uint StartPinNo
        {
            get { return this.startPinNo; }
            set { this.startPinNo = value; }
        }

        /// <summary>
        /// Gets or sets the index of the name.
        /// </summary>
        /// <value>The index of the name.</value>
        public uint NameIndex
        {
            get { return this.nameIndex; }
            set { this.nameIndex = value; }
        }

        /// <summary>
        /// Gets or sets the number of channels.
        /// </summary>
        /// <value>The number of channels.</value>
        public uint NumberOfChannels
        {
            get { return this.numberOfChannels; }
            set { this.numberOfChannels = value; }
        }

        /// <summary>
        /// Gets or sets the start chan.
        /// </summary>
        /// <value>The start chan.</value>
        public uint StartChan
        {
            get { return this.startChan; }
            set { this.startChan = value; }
        }

        /// <summary>
        /// Gets or sets the type of the sig.
        /// </summary>
        /// <value>The type of the sig.</value>
        public torneTec.HostCoreServer.SystemConfiguration.PortType SigType
        {
            get { return this.sigType; }
            set { this.sigType = value; }
        }

        /// <summary>
        /// Gets or sets the sig dir.
        /// </summary>
        /// <value>The sig dir.</value>
        public torneTec.HostCoreServer.SystemConfiguration.PortDirection SigDir
        {
            get { return this.sigDir; }
            set { this.sigDir = value; }
        }
        #endregion
    }

    /// <summary>
    /// The wrapped character constants used by the HWSystem during its operations
    /// </summary>
    public struct HWSystemClassStrings
    {
        #region Fields (10)

        /// <summary>
        /// The hardware object
        /// </summary>
        private static readonly HWTypeFileStruct hardwareObject = new HWTypeFileStruct(HWSystemStrings.HardwareObject, HWSystemStrings.HWSystemFileName);

        /// <summary>
        /// The MC module
        /// </summary>
        private static readonly HWTypeFileStruct mcModule = new HWTypeFileStruct(HWSystemStrings.ComputationNode, HWSystemStrings.HWSystemFileName);

        /// <summary>
        /// The topology
        /// </summary>
        private static readonly HWTypeFileStruct topology = new HWTypeFileStruct(HWSystemStrings.Topology, HWSystemStrings.HWSystemFileName);

        /// <summary>
        /// The inventory reader
        /// </summary>
        private static readonly HWTypeFileStruct inventoryReader = new HWTypeFileStruct(HWSystemStrings.InventoryReader, HWSystemStrings.InventoryReaderFileName);

        /// <summary>
        /// The rack
        /// </summary>
        private static readonly HWTypeFileStruct rack = new HWTypeFileStruct(HWSystemStrings.Rack, HWSystemStrings.HWSystemFileName);

        /// <summary>
        /// The SC module
        /// </summary>
        private static readonly HWTypeFileStruct scModule = new HWTypeFileStruct(HWSystemStrings.HWModule, HWSystemStrings.HWSystemFileName);

        /// <summary>
        /// The connector
        /// </summary>
        private static readonly HWTypeFileStruct connector = new HWTypeFileStruct(HWSystemStrings.Connector, HWSystemStrings.HWSystemFileName);

        /// <summary>
        /// The TRX module
        /// </summary>
        private static readonly HWTypeFileStruct trxModule = new HWTypeFileStruct(HWSystemStrings.TrxModule, HWSystemStrings.HWSystemFileName);

        /// <summary>
        /// The board
        /// </summary>
        private static readonly HWTypeFileStruct board = new HWTypeFileStruct(HWSystemStrings.Board, HWSystemStrings.HWSystemFileName);

        /// <summary>
        /// The unit
        /// </summary>
        private static readonly HWTypeFileStruct unit = new HWTypeFileStruct(HWSystemStrings.Unit, HWSystemStrings.HWSystemFileName);
        #endregion

        #region Properties (10)

        /// <summary>
        /// Gets the Unit data.
        /// </summary>
        /// <value>The unit self-identifiers.</value>
        public static HWTypeFileStruct Unit
        {
            get
            {
                return unit;
            }
        }

        /// <summary>
        /// Gets the associated data.
        /// </summary>
        /// <value>The inventory reader self-identifiers.</value>
        public static HWTypeFileStruct InventoryReader
        {
            get
            {
                return inventoryReader;
            }
        }

        /// <summary>
        /// Gets the Topology data.
        /// </summary>
        /// <value>The topology self-identifiers.</value>
        public static HWTypeFileStruct Topology
        {
            get
            {
                return topology;
            }
        }

        /// <summary>
        /// Gets the Rack data.
        /// </summary>
        /// <value>The rack self-identifiers.</value>
        public static HWTypeFileStruct Rack
        {
            get
            {
                return rack;
            }
        }

        /// <summary>
        /// Gets the Board data.
        /// </summary>
        /// <value>The board self-identifiers.</value>
        public static HWTypeFileStruct Board
        {
            get
            {
                return board;
            }
        }

        /// <summary>
        /// Gets the SC module data.
        /// </summary>
        /// <value>The SC module self-identifiers.</value>
        public static HWTypeFileStruct SCModule
        {
            get
            {
                return scModule;
            }
        }

        /// <summary>
        /// Gets the Connector data.
        /// </summary>
        /// <value>The connector self-identifiers.</value>
        public static HWTypeFileStruct Connector
        {
            get
            {
                return connector;
            }
        }

        /// <summary>
        /// Gets the TRX module data.
        /// </summary>
        /// <value>The TRX module self-identifiers.</value>
        public static HWTypeFileStruct TrxModule
        {
            get
            {
                return trxModule;
            }
        }

        /// <summary>
        /// Gets the hardware object data.
        /// </summary>
        /// <value>The hardware object self-identifiers.</value>
        public static HWTypeFileStruct HardwareObject
        {
            get
            {
                return hardwareObject;
            }
        }

        /// <summary>
        /// Gets the MC module data.
        /// </summary>
        /// <value>The MC module self-identifiers.</value>
        public static HWTypeFileStruct ComputationNode
        {
            get
            {
                return mcModule;
            }
        }
        #endregion

        /// <summary>
        /// Builds the part of the assembly name that is common to all unit plugins.
        /// </summary>
        /// <param name="dsNumber">The DS number the plugin is for.</param>
        /// <returns>The build prefix</returns>
        public static string BuildPluginString(string dsNumber)
        {
            return HWSystemStrings.PluginPrefix + dsNumber + HWSystemStrings.PluginSuffix;
        }

        /// <summary>
        /// Builds a common assembly naming convention for the plugins
        /// </summary>
        /// <param name="dsNumber">The unit type/ID number.</param>
        /// <returns>The assembly name for the unit's plugin.</returns>
        public static string BuildPluginFileName(string dsNumber)
        {
            return "torneTec.Hcs.HWSystem.Plugin.DS" + dsNumber + ".dll";
        }
    }
}
