/*
 * Links each connector-type signal of the modules on the hardware object's layer to the signals of
 * connector objects in the topology. Execute walks those signals lazily and asks the routing
 * plugin, through a legacy HardwareObject wrapper, which pins each signal reaches. It maps each
 * returned pin's slot with GetSlotFromAddress and adds the connector signal found there to the
 * source signal. HardwareObject must be set before Execute runs.
 */
namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  using System;
  using System.Collections.Generic;

  using torneTec.HostCoreServer.AssemblyLoad;
  using torneTec.HostCoreServer.HWSystem.Frame;
  using torneTec.HostCoreServer.HWSystem.Frame.Legacy;
  using torneTec.HostCoreServer.HWSystem.Frame.Plugins;
  using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

  internal class InitConnectorRouting : ITask
  {
    private IHardwareObject module;
    private readonly IRoutingPlugin plugin;

    internal InitConnectorRouting(IRoutingPlugin plugin)
    {
      this.plugin = plugin;
    }

    #region Implementation of ITask

    public ICollection<string> DependsOn
    {
      get { throw new Exception("The method or operation is not implemented."); }
    }

    public string FullName
    {
      get { return "Init.Routing.Connector"; }
    }

    [Parameter("HardwareObject")]
    public IHardwareObject HardwareObject
    {
      get { return module; }
      set { module = value; }
    }

    public bool Execute()
    {
      // The position is cast to RapidProPosition, so a module with any other position type throws
      // InvalidCastException here.
      HardwareObject legacyModule = new HardwareObject((RapidProPosition)module.ModulePosition);

      foreach (var signal in GetSignalsOfBoardElements())
      {
        IPinPosition[] pins = plugin.GetConnectedPins(new OldPinInfo(signal.Pin, legacyModule));
        // A null result means the plugin reports no connected pins, and the signal is left
        // unchanged.
        if (pins != null)
        {
          foreach (IPinPosition pin in pins)
          {
            Frame.IPinPosition topoPinPos = new PinInfo(pin.System, pin.Rack, pin.Layer, pin.Board,
                                                  GetSlotFromAddress(module.ModulePosition.DSNumber, pin.Slot), pin.PinNumber, "Connector", "CON");
            IConnector topoHW = (IConnector)module.HWTopology.GetHWObject(topoPinPos);
            // Pins whose position matches no object in the topology are skipped.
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

    private IEnumerable<IHWSignal> GetSignalsOfBoardElements()
    {
      // Passing null lists every topology element; only IHWModule elements on the same layer as
      // this module are searched.
      foreach (var element in module.HWTopology.GetElements(null))
      {
        if (element.ModulePosition.Layer == module.ModulePosition.Layer)
        {
          IHWModule elem = element as IHWModule;
          if (elem != null)
          {
            foreach (IHWSignal signal in elem.Signals)
            {
              if (signal.Pin.Type == "Connector")
              {
                yield return signal;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Subtracts a fixed offset per DS number, so DS 1651 with slot 12 gives 4. Any DS number not
    /// listed gives 0.
    /// </summary>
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

      return address;
    }

    #endregion
  }
}
