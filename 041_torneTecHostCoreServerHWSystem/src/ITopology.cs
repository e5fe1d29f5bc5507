using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents the hardware topology.
  /// </summary>
  [CLSCompliant(false)]
  public interface ITopology : IHardwareObject, ITreeItem, IComTopology
  {
    /// <summary>
    /// Initializes the structure of the topology.
    /// </summary>
    void InitializeStructure();

    /// <summary>
    /// Gets the hardware object at the given pin position.
    /// </summary>
    IHardwareObject GetHWObject(IPinPosition pos);

    /// <summary>Gets the hardware object at the given frame pin position.</summary>
    IHardwareObject GetHWObject(Frame.IPinPosition pos);

    /// <summary>
    /// Name of the device.
    /// </summary>
    string DeviceName { get; }

    /// <summary>
    /// Micro computation modules of the topology.
    /// </summary>
    ICollection<IComputationNode> MCModules { get; }

    /// <summary>
    /// Host computation modules of the topology.
    /// </summary>
    ICollection<IHWModule> SCModules { get; }

    /// <summary>
    /// Connectors of the topology.
    /// </summary>
    ICollection<IConnector> Connectors { get; }

    /// <summary>
    /// Gets the computation node signal routed to the given hardware signal.
    /// </summary>
    ICNSignal GetRoutedCNSignal(IHWSignal hwSignal);

    /// <summary>
    /// Shadow hardware system.
    /// </summary>
    IHWSystem HWShadowSystem { get; }

    /// <summary>
    /// Gets the hardware signals routed to the given computation node signal.
    /// </summary>
    IHWSignal[] GetRoutedHWSignals(ICNSignal cnSignal);

    /// <summary>
    /// Gets the board at the given position.
    /// </summary>
    IBoard GetBoard(ModulePosition pos);

    /// <summary>
    /// Sets the device plugin.
    /// </summary>
    void SetDevicePlugin(IDevicePlugin plugin);

    /// <summary>
    /// Gets all elements of the given type.
    /// </summary>
    ICollection<IHardwareObject> GetElements(string elementType);

    /// <summary>
    /// Gets the hardware object at the given module position.
    /// </summary>
    IHardwareObject GetHWObject(ModulePosition pos);

    /// <summary>
    /// Checks the firmware version.
    /// </summary>
    void CheckFirmwareVersion();

    Frame.DataEventBroker DataEventBroker { get; }

    /// <summary>
    /// Hardware access of the device (an IHardwareAccess of the frame); null when none could be created.
    /// </summary>
    object HardwareAccess { get; set; }
  }
}
