namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// Migrate information for nodes within a specific plugin
  /// </summary>
  class PluginMigrateTable
  {
    /// <summary>
    /// Five fixed node slots, each holding a version number and migrate ID; all are set only by the
    /// constructor.
    /// </summary>
    NodeMigrateInfo configOfModule;
    NodeMigrateInfo configOfChannel;
    /// <summary>
    /// The module port slots pair with the configuration slots above, one for the module level and
    /// one for the channel level.
    /// </summary>
    NodeMigrateInfo modulePortConfigOfModule;
    NodeMigrateInfo modulePortConfigOfChannel;
    NodeMigrateInfo mountingParameters;


    /// <summary>
    /// Initializes an instance of this class
    /// </summary>
    /// <param name="configOfModule">config of module</param>
    /// <param name="configOfChannel">config of channel</param>
    /// <param name="modulePortConfigOfModule">module port config of module</param>
    /// <param name="modulePortConfigOfChannel">module port config of channel</param>
    /// <param name="mountingParameters">mounting parameters</param>
    public PluginMigrateTable(NodeMigrateInfo configOfModule, NodeMigrateInfo configOfChannel, NodeMigrateInfo modulePortConfigOfModule, NodeMigrateInfo modulePortConfigOfChannel, NodeMigrateInfo mountingParameters)
    {
      // Stored as struct copies, so later changes to the caller's values do not reach this table.
      this.configOfModule = configOfModule;
      this.configOfChannel = configOfChannel;
      this.modulePortConfigOfModule = modulePortConfigOfModule;
      this.modulePortConfigOfChannel = modulePortConfigOfChannel;
      this.mountingParameters = mountingParameters;
    }

    /// <summary>
    /// Gets the <see cref="NodeMigrateInfo"/> of the configuration block of a module
    /// </summary>
    public NodeMigrateInfo ConfigOfModule
    {
      get { return configOfModule; }
    }

    /// <summary>
    /// Gets the <see cref="NodeMigrateInfo"/> of the configuration block of a channel 
    /// </summary>
    public NodeMigrateInfo ConfigOfChannel
    {
      get { return configOfChannel; }
    }

    /// <summary>
    /// Gets the <see cref="NodeMigrateInfo"/> of the module port configuration block of a module
    /// </summary>
    public NodeMigrateInfo ModulePortConfigOfModule
    {
      get { return modulePortConfigOfModule; }
    }

    /// <summary>
    /// Gets the <see cref="NodeMigrateInfo"/> of the module port configuration block of a channel
    /// </summary>
    public NodeMigrateInfo ModulePortConfigOfChannel
    {
      // Kept although nothing shown reads it; the attribute silences the analyzer warning for
      // that.
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "The code fragment belongs to a collection of patterns which help to create various modul plugins.")]
      get { return modulePortConfigOfChannel; }
    }


    /// <summary>
    /// Gets the <see cref="NodeMigrateInfo"/> of the mounting parameters
    /// </summary>
    public NodeMigrateInfo MountingParameters
    {
      get { return mountingParameters; }
    }
  }
}
