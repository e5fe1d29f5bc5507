namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  using System.Collections.Generic;

  using torneTec.HostCoreServer.HWSystem.Frame.Plugins;
  using torneTec.HostCoreServer.AssemblyLoad;
  using torneTec.HostCoreServer.HWSystem.Frame;
  using System;

  /// <summary>
  /// Defines a plug-in task which initializes the routing between the micro controller and the signal conditioning and power stage modules.
  /// </summary>
  public class RoutingTask : ITask
  {
    #region private member

    private IHardwareObject module;

    #endregion

    #region base

    #region Properties

    /// <summary>
    /// Gets the collection of hardware object plugin dependencies.
    /// </summary>
    public ICollection<string> DependsOn
    {
      get { throw new Exception("The method or operation is not implemented."); }
    }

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
    #endregion

    #endregion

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
      uint[][] digitalRouting;
      uint[][] analogRouting;
      GetRoutingInformationForStack((IInventoryInfo)module, out analogRouting, out digitalRouting);
      if (digitalRouting == null || analogRouting == null)
      {
        return false;
      }

      IHardwareObject node = null;
      // If several "MC" elements exist, the last one enumerated is used.
      foreach (var element in module.HWTopology.GetElements("MC"))
      {
        node = element;
      }
      // Without a controller there is nothing to link to.
      if (node == null)
      {
        return false;
      }

      CreateRouting(digitalRouting, analogRouting, node, "SC");
      CreateRouting(digitalRouting, analogRouting, node, "PS");

      return false;
    }

    #region static helper

    /// <summary>
    /// Reads the per-stack tables from the inventory. Either may be null when the inventory holds
    /// no such entry.
    /// </summary>
    internal static void GetRoutingInformationForStack(IInventoryInfo board, out uint[][] digitalRouting, out uint[][] analogRouting)
    {
      digitalRouting = (uint[][])board.GetInventoryData("DigitalRouting");
      analogRouting = (uint[][])board.GetInventoryData("AnalogRouting");
    }
    #endregion

    private void CreateRouting(uint[][] analogRouting, uint[][] digitalRouting, IHardwareObject node, string moduleType)
    {
      foreach (IHWModule element in module.HWTopology.GetElements(moduleType))
      {
        if (element.ModulePosition.Layer == module.ModulePosition.Layer)
        {
          foreach (var signal1 in element.Signals)
          {
            // Port types other than the two cases keep the default position, which goes to
            // node.GetSignal unchanged.
            SignalPosition signal2 = default(SignalPosition);
            switch (signal1.SignalPosition.PortType)
            {
              case "Analog":
                {
                  // 1-based slot and pin index the table. For example, slot 1, pin 4 reads row 0,
                  // column 3.
                  uint signalPos = analogRouting[signal1.Pin.Slot - 1][signal1.Pin.PinNumber - 1];
                  signal2 = new SignalPosition(0, signalPos, "Analog");
                  break;
                }
              case "Digital":
                {
                  uint signalPos = digitalRouting[signal1.Pin.Slot - 1][signal1.Pin.PinNumber - 1];
                  signal2 = new SignalPosition(0, signalPos, "Digital");
                  break;
                }
            }
            ISignal signal = node.GetSignal(signal2);
            // Controller channels the node does not know are skipped.
            if (signal != null)
            {
              signal.Add(signal1, false);
            }
          }
        }
      }
    }
  }
}
