using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;
using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents an object of the hardware topology.
  /// </summary>
  [CLSCompliant(false)]
  public interface IHardwareObject : ITreeItem
  {
    /// <summary>
    /// Position of the module.
    /// </summary>
    ModulePosition ModulePosition { get; }

    /// <summary>
    /// Number of the hardware object.
    /// </summary>
    uint DSNumber { get; }

    /// <summary>
    /// Topology the object belongs to.
    /// </summary>
    ITopology HWTopology { get; }

    /// <summary>
    /// Diagnosis helper of the object, handed out by the topology's diagnosis handler.
    /// </summary>
    Frame.IDiagnosisHelper DiagnoseHelper { get; }

    /// <summary>
    /// Gets a value indicating whether an update is required.
    /// </summary>
    bool UpdateRequired { get; }

    /// <summary>
    /// Plugin used for version comparison.
    /// </summary>
    IVersionCompare VersionPlugin { get; }

    /// <summary>The signal of the object at the given position; null when it has none there.</summary>
    Frame.ISignal GetSignal(Frame.SignalPosition position);
  }
}
