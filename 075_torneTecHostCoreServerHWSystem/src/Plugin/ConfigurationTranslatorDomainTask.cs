namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  using torneTec.HostCoreServer.AssemblyLoad;
  using torneTec.HostCoreServer.HWSystem.Frame;
  using torneTec.HostCoreServer.HWSystem.Frame.Plugins;

  /// <summary>
  /// The implementation of the interface <see cref="ITask"/> interface which adds translation domains and resource files to translator.
  /// </summary>
  public class ConfigurationTranslatorDomainTask : ITask
  {

    #region private Member

    private readonly uint dsNumber;

    #endregion

    #region ctor

    /// <summary>
    /// Initializes a new instance of the class <see cref="ConfigurationTranslatorDomainTask"/>.
    /// </summary>
    /// <param name="dsNumber">The DS number of the module e.g. 1651, 1621.</param>
    internal ConfigurationTranslatorDomainTask(uint dsNumber)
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
      get { return "Init.TranslatorDomain.Configuration"; }
    }

    #endregion

    /// <summary>
    /// Gets or sets the configuration element holding the translation domains and resource files.
    /// </summary>
    [Parameter("ConfigurationElement")]
    public IHWObjectConfiguration Properties { get; set; }

    /// <summary>
    /// Runs this plugin task.
    /// </summary>
    /// <returns>true, to stop further tasks processing; otherwise false.</returns>
    public bool Execute()
    {
      // Shares the logic with TranslatorDomainTask, so both tasks write the same keys.
      TranslatorDomainTask.InitTranslatorDomain(Properties.ConfigData, dsNumber); 
      return false;
    }
    #endregion
  }
}
