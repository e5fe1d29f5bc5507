namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  using torneTec.HostCoreServer.AssemblyLoad;
  using torneTec.HostCoreServer.HWSystem.Frame;
  using torneTec.HostCoreServer.HWSystem.Frame.Plugins;

  /// <summary>
  /// The implementation of the interface <see cref="ITask"/> interface which adds translation domains and resource files to translator.
  /// </summary>
  internal class TranslatorDomainTask : ITask
  {
    #region private const variables

    /// <summary>
    /// Registry-style paths under the node; the backslashes are part of the key and not file paths.
    /// </summary>
    private const string Path = @"MetaInformation\Translator\TranslationDomain";
    private const string ResourceFiles = @"MetaInformation\Translator\ResourceFiles";

    #endregion

    #region private Member

    private readonly uint dsNumber;

    #endregion

    #region ctor

    /// <summary>
    /// Initializes a new instance of the class <see cref="TranslatorDomainTask"/>.
    /// </summary>
    /// <param name="dsNumber">The DS number of the module e.g. 1651, 1621.</param>
    internal TranslatorDomainTask(uint dsNumber)
    {
      this.dsNumber = dsNumber;
    }

    #endregion

    #region Implementation of ITask

    #region Properties

    /// <summary>
    /// Gets the case sensitive full name of hardware object plugin tasks.
    /// </summary>
    /// <remarks>
    /// Each hardware object plugin tasks instance gets a unique full name.
    /// </remarks>
    public string FullName
    {
      get { return "Init.TranslatorDomain"; }
    }

    #endregion

    /// <summary>
    /// Gets or sets the parent node of translation domains and resource files.
    /// </summary>
    [Parameter("Properties")]
    public INode Properties { get; set; }

    /// <summary>
    /// Runs this plugin task.
    /// </summary>
    /// <returns>true, to stop further tasks processing; otherwise false.</returns>
    public bool Execute()
    {
      InitTranslatorDomain(Properties, dsNumber);
      return false;
    }

    #region helper
    /// <summary>
    /// Used by both translator tasks, so changing the keys changes both.
    /// </summary>
    internal static void InitTranslatorDomain(INode properties, uint dsnumber)
    {
      AddTranslatorDomain(properties);
      AddResourceFiles(properties, dsnumber);
    }

    private static void AddResourceFiles(INode properties, uint dsNumber)
    {
      // The shared "ModuleConfiguration" resource is written on every call; AddOrUpdateValue keeps
      // repeated runs from duplicating it.
      properties.AddOrUpdateValue(ResourceFiles + @"\ResourceFile", "ModuleConfiguration");

      // A DS number of 0 means there is no module-specific resource. For example, 1651 adds key
      // "ResourceFileDS1651" with value "DS1651".
      if (dsNumber != 0)
      {
        properties.AddOrUpdateValue(ResourceFiles + string.Format(@"\ResourceFileDS{0}", dsNumber), string.Format("DS{0}", dsNumber));
      }
    }

    private static void AddTranslatorDomain(INode properties)
    {
      // An existing domain is kept as it is; only a missing one is set.
      if (!properties.Contains(Path))
      {
        properties.AddOrUpdateValue(Path, "ModuleConfiguration");
      }
    }
    #endregion
    #endregion
  }
}
