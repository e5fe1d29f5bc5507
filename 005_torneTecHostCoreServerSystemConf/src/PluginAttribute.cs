namespace torneTec.HostCoreServer.SystemConfiguration
{
  using System;

  /// <summary>
  /// The base plugin attribute class which is the base for all plugin attribuet types.
  /// </summary>
  [Serializable]
  public abstract class PluginAttribute : Attribute, IPlugin
  {
    #region Fields

    #region private
    /// <summary>
    /// The empty default here is replaced by null in the name-only constructor, so Version can be
    /// either null or empty depending on which constructor ran.
    /// </summary>
    private string version = "";
    private string description;
    private string pluginName;
    private string pluginType;
    private int priority;
    #endregion
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PluginAttribute"/> class.
    /// </summary>
    /// <param name="pluginName">The name of this plugin.</param>
    protected PluginAttribute(string pluginName)
    {
      // This constructor leaves description null and priority zero, and it sets pluginType to an
      // empty string rather than null.
      this.pluginName = pluginName;
      this.version = null;
      this.pluginType = "";
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PluginAttribute"/> class.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="description">The description.</param>
    /// <param name="priority">The priority.</param>
    protected PluginAttribute(string type, string description, int priority)
    {
      // This constructor leaves pluginName null and keeps the empty default for version, so Name
      // stays null until it is set.
      this.pluginType = type;
      this.description = description;
      this.priority = priority;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the version of this plugin.
    /// </summary>
    /// <value>The version of this plugin.</value>
    public string Version
    {
      get { return this.version; }
      set { this.version = value; }
    }

    /// <summary>
    /// Gets or sets the description of this plugin.
    /// </summary>
    /// <value>The description of this plugin.</value>
    public string Description
    {
      get { return this.description; }
      set { this.description = value; }
    }

    /// <summary>
    /// Gets or sets the plugin name.
    /// </summary>
    /// <value>The plugin name.</value>
    public string Name
    {
      get { return this.pluginName; }
      set { this.pluginName = value; }
    }

    /// <summary>
    /// Gets or sets the plugin type.
    /// </summary>
    /// <value>The plugin type.</value>
    public string PluginType
    {
      get { return this.pluginType; }
      set { this.pluginType = value; }
    }

    /// <summary>
    /// Gets the priority.
    /// </summary>
    /// <value>The priority</value>
    public int Priority
    {
      // Priority has no setter, so it can only be given through the three-argument constructor and
      // is otherwise zero.
      get { return this.priority; }
    }
    #endregion
  }
}
