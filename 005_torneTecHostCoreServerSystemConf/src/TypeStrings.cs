namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Struct which combines a type string and the file from which the type is loaded.
  /// </summary>
  public struct TypeFileStruct
  {
    /// <summary>
    /// Holds the name of the .NET type (including its namespace and assembly).
    /// </summary>
    public readonly string Type;

    /// <summary>
    /// Holds the file that contains the assembly of the .NET type.
    /// </summary>
    public readonly string FileName;

    /// <summary>
    /// Constructor of this handy struct.
    /// </summary>
    /// <param name="type">Name of .NET type (including its namespace and assembly).</param>
    /// <param name="aFileName">Contains the file that carries the assembly of this type.</param>
    public TypeFileStruct(string type, string aFileName)
    {
      // Both values are kept exactly as given and never checked.
      Type = type;
      FileName = aFileName;
    }
  }

  /// <summary>
  /// This struct provides all required information for data in the system configuration.
  /// </summary>
  public struct TypeStrings
  {
    /// <summary>
    /// Gets .NET type information of migration facilities for hardware.
    /// </summary>
    /// <value>Property description for <see cref="MigrateHWSupport"/>.</value>
    public static TypeFileStruct MigrateHWSupport { get { return migrateHWSupport; } }

    /// <summary>
    /// Gets .NET type information of value checker data (mill version).
    /// </summary>
    /// <value>Property description for <see cref="ConsistentValue"/>.</value>
    public static TypeFileStruct ConsistentValue { get { return consistentValue; } }

    /// <summary>
    /// Gets .NET type information of node checker data (mill version).
    /// </summary>
    /// <value>Property description for <see cref="ConsistentNode"/>.</value>
    public static TypeFileStruct ConsistentNode { get { return consistentNode; } }

    /// <summary>
    /// Gets .NET type information of data modelling factory.
    /// </summary>
    /// <value>Property description for <see cref="DataModelFactory"/>.</value>
    public static TypeFileStruct DataModelFactory { get { return dataModelFactory; } }

    /// <summary>
    /// Gets .NET type information of arrangement block data.
    /// </summary>
    /// <value>Property description for <see cref="ArrangementBlock"/>.</value>
    public static TypeFileStruct ArrangementBlock { get { return arrangementBlock; } }

    /// <summary>
    /// Gets .NET type information of read only value.
    /// </summary>
    /// <value>Property description for <see cref="ReadOnlyValue"/>.</value>
    public static TypeFileStruct ReadOnlyValue { get { return readOnlyValue; } }

    /// <summary>
    /// Gets .NET type information of block collection.
    /// </summary>
    /// <value>Property description for <see cref="BlockCollection"/>.</value>
    public static TypeFileStruct BlockCollection { get { return blockCollection; } }

    /// <summary>
    /// Gets .NET type information of system configuration data.
    /// </summary>
    /// <value>Property description for <see cref="SystemConfiguration"/>.</value>
    public static TypeFileStruct SystemConfiguration { get { return systemConfiguration; } }

    /// <summary>
    /// Gets .NET type information of hardware data (model version).
    /// </summary>
    /// <value>Property description for <see cref="HWSysSpec"/>.</value>
    public static TypeFileStruct HWSysSpec { get { return hwSysSpec; } }

    /// <summary>
    /// Get .NET type information of function library root data (model version).
    /// </summary>
    /// <value>Property description for <see cref="FuncLibRoot"/>.</value>
    public static TypeFileStruct FuncLibRoot { get { return funcLibRoot; } }
    /// <summary>
    /// Get .NET type information of the base port.
    /// </summary>
    /// <value>Property description for <see cref="BasePort"/>.</value>
    public static TypeFileStruct BasePort { get { return basePort; } }

    /// <summary>
    /// Get .NET type information of the model topology.
    /// </summary>
    /// <value>Property description for <see cref="ModelTopology"/>.</value>
    public static TypeFileStruct ModelTopology { get { return modelTopology; } }

    #region fields
    /// <summary>
    /// These read resource strings when the type is first used, so a missing resource leaves null
    /// in that entry rather than failing. The lookup for consistentValue uses the resource key
    /// spelled ConsitentValue, and that spelling must match the resx entry.
    /// </summary>
    private static readonly TypeFileStruct consistentValue = new TypeFileStruct(SystemConfigurationClassStrings.ConsitentValue, SystemConfigurationClassStrings.DataModelFileName);
    private static readonly TypeFileStruct consistentNode = new TypeFileStruct(SystemConfigurationClassStrings.ConsistentNode, SystemConfigurationClassStrings.DataModelFileName);
    /// <summary>
    /// The consistent value, consistent node, data model factory and read-only value entries share
    /// DataModelFileName, so renaming that file changes all four.
    /// </summary>
    private static readonly TypeFileStruct dataModelFactory = new TypeFileStruct(SystemConfigurationClassStrings.DataModelFactory, SystemConfigurationClassStrings.DataModelFileName);
    /// <summary>
    /// The arrangement block, block collection, system configuration and base port entries all
    /// resolve to SystemConfigurationFileName.
    /// </summary>
    private static readonly TypeFileStruct arrangementBlock = new TypeFileStruct(SystemConfigurationClassStrings.ArrangementBlock, SystemConfigurationClassStrings.SystemConfigurationFileName);
    private static readonly TypeFileStruct readOnlyValue = new TypeFileStruct(SystemConfigurationClassStrings.ReadOnlyValue, SystemConfigurationClassStrings.DataModelFileName);
    private static readonly TypeFileStruct blockCollection = new TypeFileStruct(SystemConfigurationClassStrings.BlockCollection, SystemConfigurationClassStrings.SystemConfigurationFileName);
    private static readonly TypeFileStruct systemConfiguration = new TypeFileStruct(SystemConfigurationClassStrings.SystemConfiguration, SystemConfigurationClassStrings.SystemConfigurationFileName);
    private static readonly TypeFileStruct hwSysSpec = new TypeFileStruct(SystemConfigurationClassStrings.HWSysSpec, SystemConfigurationClassStrings.HWSystemFileName);
    private static readonly TypeFileStruct funcLibRoot = new TypeFileStruct(SystemConfigurationClassStrings.FuncLibRoot, SystemConfigurationClassStrings.FuncLibFileName);
    private static readonly TypeFileStruct basePort = new TypeFileStruct(SystemConfigurationClassStrings.BasePort, SystemConfigurationClassStrings.SystemConfigurationFileName);
    private static readonly TypeFileStruct modelTopology = new TypeFileStruct(SystemConfigurationClassStrings.ModelTopology,SystemConfigurationClassStrings.ModelTopologyFilename);
    private static readonly TypeFileStruct migrateHWSupport = new TypeFileStruct(SystemConfigurationClassStrings.MigrateHWSupport, SystemConfigurationClassStrings.MigrateHWSupportFilename);    
    #endregion
  }
}
