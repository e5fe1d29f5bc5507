/*
 * Routes the analog and digital signals of the modules on the hardware object's layer to connector
 * signals. Execute reads the DigitalRouting and AnalogRouting jagged tables from the module's
 * inventory data through RoutingTask and maps each signal's slot and pin to a routed pin number.
 * It then asks the routing plugin which pins that routed position reaches. Each returned pin's
 * slot is mapped to a connector slot, and if a connector object exists there, its signal is added
 * to the source signal. HardwareObject must be set before Execute runs.
 */
namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  using System.Collections.Generic;

  using torneTec.HostCoreServer.AssemblyLoad;
  using torneTec.HostCoreServer.HWSystem.Frame;
  using torneTec.HostCoreServer.HWSystem.Frame.Legacy;
  using torneTec.HostCoreServer.HWSystem.Frame.Plugins;
  using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

  #region Implements ITask

  /// <summary>
  /// Implements the <see cref="ITask"/> interface to initialize routing information of <see cref="IHardwareObject"/>.
  /// </summary>
  internal class SingleUnitRoutingTask : ITask
  {
    #region private member
    
    private IHardwareObject module;
    private readonly IRoutingPlugin plugin;

    #endregion

    #region ctor
    
    /// <summary>
    /// Initializes an instance of <see cref="SingleUnitRoutingTask"/>.
    /// </summary>
    /// <param name="plugin">The plugin which runs this task.</param>
    internal SingleUnitRoutingTask(IRoutingPlugin plugin)
    {
      this.plugin = plugin;
    }

    #endregion

    #region Implements ITask

    /// <summary>
    /// Gets the case sensitive full name of hardware object plugin tasks.
    /// </summary>
    /// <remarks>
    /// Each hardware object plugin tasks instance gets a unique full name.
    /// </remarks>
    public string FullName
    {
      get { return "Init.Routing"; }
    }

    /// <summary>
    /// Gets or sets the initialized hardware object.
    /// </summary>
    [Parameter("HardwareObject")]
    public IHardwareObject HardwareObject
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
      uint[][] analogRouting, digitalRouting;
      // If either table is missing, the task ends without changes, and returning false lets later
      // tasks still run.
      RoutingTask.GetRoutingInformationForStack((IInventoryInfo)module, out digitalRouting, out analogRouting);
      if (analogRouting == null || digitalRouting == null)
      {
        return false;
      }

      HardwareObject legacyModule = new HardwareObject((RapidProPosition)module.ModulePosition);

      // GetSignalsOfBoardElements yields only Analog or Digital signals, so the switch below sets
      // routing on every pass.
      uint routing = 0;
      foreach (var signal in GetSignalsOfBoardElements())
      {
        switch (signal.Pin.Type)
        {
          case "Analog":
            // The tables are indexed from zero while slot and pin numbers start at one, so slot 2,
            // pin 3 reads analogRouting[1][2].
            routing = analogRouting[signal.Pin.Slot - 1][signal.Pin.PinNumber - 1];
            break;
          case "Digital":
            routing = digitalRouting[signal.Pin.Slot - 1][signal.Pin.PinNumber - 1];
            break;
        }

        Frame.IPinPosition pi = signal.Pin;
        // The routed value takes the place of the signal's pin number, and the other position
        // fields pass through unchanged.
        OldPinInfo pinInfo = new OldPinInfo(pi.System, pi.Rack, pi.Layer, pi.Board, pi.Slot, routing, pi.Type, legacyModule, pi.SlotType);
        IPinPosition[] pins = plugin.GetConnectedPins(pinInfo);
        if (pins != null)
        {
          foreach (IPinPosition pin in pins)
          {
            Frame.IPinPosition topoPinPos = new PinInfo(pin.System, pin.Rack, pin.Layer, pin.Board,
                                                  GetSlotFromAddress(module.ModulePosition.DSNumber, pin.Slot), pin.PinNumber, "Connector", "CON");
            IConnector topoHW = (IConnector)module.HWTopology.GetHWObject(topoPinPos);
            if (topoHW != null)
            {
              ISignal signal2 = topoHW.GetSignal(topoPinPos);
              signal.Add(signal2);
            }
          }
        }
      }

      return false;
    }

    private static uint GetSlotFromAddress(uint dsNumber, uint connectorSlotNo)
    {
      uint address = 0;

      switch (dsNumber)
      {
        case 1621:
          address = connectorSlotNo - 10;
          break;
        case 1601:
          address = connectorSlotNo - 11;
          break;
        case 1651:
          address = connectorSlotNo - 8;
          break;
      }
      // Any result above 30 becomes 0, including the large value a uint subtraction wraps to when
      // the slot is below the offset. For DS 1621, slot 15 gives 5, while slot 4 wraps and gives
      // 0.
      if (address > 30)
        address = 0;
      return address;
    }

    private IEnumerable<IHWSignal> GetSignalsOfBoardElements()
    {
      foreach (var element in module.HWTopology.GetElements(null))
      {
        if (element.ModulePosition.Layer == module.ModulePosition.Layer)
        {
          IHWModule elem = element as IHWModule;
          if (elem != null)
          {
            foreach (IHWSignal signal in elem.Signals)
            {
              if (signal.Pin.Type == "Analog" || signal.Pin.Type == "Digital")
              {
                yield return signal;
              }
            }
          }
        }
      }
    }
    #endregion

  }

  #endregion
}
