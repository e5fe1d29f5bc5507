namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  using System.Collections.Generic;

  using torneTec.HostCoreServer.AssemblyLoad;
  using torneTec.HostCoreServer.AssemblyLoad.ParameterCreator;
  using torneTec.HostCoreServer.HWSystem.Frame;
  using torneTec.HostCoreServer.HWSystem.Frame.Builder;
  using torneTec.HostCoreServer.HWSystem.Frame.Legacy;
  using torneTec.HostCoreServer.HWSystem.Frame.Plugins;

  /// <summary>
  /// The implementation of the <see cref="ITask"/> interface which is used to initialize connector hardware objects.
  /// </summary>
  public class InitConnectorTask : ITask
  {
    #region private member

    private IConnectorPlugin mPlugin;
    private IConnector module;

    #endregion

    /// <summary>
    /// Initializes an instance of <see cref="InitConnectorTask"/>
    /// </summary>
    /// <param name="plugin">The used plugin running the main tasks.</param>
    internal InitConnectorTask(IConnectorPlugin plugin)
    {
      this.mPlugin = plugin;
    }

    #region Implementation of ITask

    #region Properties

    /// <summary>
    /// Gets the collection of hardware object plugin dependencies.
    /// </summary>
    public ICollection<string> DependsOn
    {
      get { throw new System.Exception("The method or operation is not implemented."); }
    }

    /// <summary>
    /// Gets the case sensitive full name of hardware object plugin tasks.
    /// </summary>
    /// <remarks>
    /// Each hardware object plugin tasks instance gets a unique full name.
    /// </remarks>
    public string FullName
    {
      get { return "Init.InitModule"; }
    }

    #endregion

    /// <summary>
    /// Gets or sets the initialized hardware object.
    /// </summary>
    [Parameter("HardwareObject")]
    public IConnector HardwareObject
    {
      get { return module; }
      set { module = value; }
    }

    /// <summary>
    /// Runs this plugin task.
    /// </summary>
    /// <returns>true, to stop further tasks processing; otherwise false.</returns>
    public bool Execute()
    {
      // The legacy Connector supplies the connector type and the pin list for this position and
      // name.
      Connector legacy = new Connector(mPlugin, (RapidProPlugin.RapidProPosition)HardwareObject.ModulePosition, HardwareObject.Name);
      HardwareObject.Add("ConnectorType", legacy.ConnectorType);
      AddPins(legacy);
      return false;
    }

    /// <summary>
    /// Pins are added in the order of legacy.Pins, and each signal index is that pin's zero-based
    /// position, so the order decides the index.
    /// </summary>
    private void AddPins(Connector legacy)
    {
      IConnectorPinCreator pinCreator = module.GetConnectorPinCreator();
      int id = 0;
      foreach (var pin in legacy.Pins)
      {
        // Every pin is placed at position 0 with port type "Connector"; only the running id tells
        // pins apart.
        pinCreator.AddSignal(new SignalPosition(0, (uint)id++, "Connector"), Create.Add("ConnectorPinType", pin.ConnectorPinType).Add("SignalName", pin.SignalName).Add("Name", pin.Name).Add("SignalDescription", pin.SignalDescription).Finish);
      }
    }

    #endregion
  }
}
