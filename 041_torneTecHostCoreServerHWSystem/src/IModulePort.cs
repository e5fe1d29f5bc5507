using torneTec.HostCoreServer.SystemConfiguration;
using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a port of a module block.
  /// </summary>
  [CLSCompliant(false)]
  public interface IModulePort : ICorePort, IPort, ISignalChainElement
  {
    /// <summary>
    /// Position of the signal.
    /// </summary>
    SignalPosition SignalPosition { get; }

    /// <summary>
    /// Gets the hardware signals of the port.
    /// </summary>
    IHWSignal[] GetHWSignals();
  }
}
