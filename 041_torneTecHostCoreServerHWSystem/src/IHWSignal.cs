using torneTec.HostCoreServer.SystemConfiguration;
using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a signal of a hardware module.
  /// </summary>
  [CLSCompliant(false)]
  public interface IHWSignal
  {
    /// <summary>
    /// Rear connector pin of the signal.
    /// </summary>
    IConnectorPin RearConnectorPin { get; }

    /// <summary>
    /// Type of the signal.
    /// </summary>
    PortType Type { get; }

    /// <summary>
    /// Position of the signal.
    /// </summary>
    SignalPosition SignalPosition { get; }

    /// <summary>
    /// Hardware module the signal belongs to.
    /// </summary>
    IHWModule Parent { get; }
  }
}
