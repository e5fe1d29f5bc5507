using torneTec.HostCoreServer.SystemConfiguration;
using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a MicroComputationModule Signal
  /// </summary>
  [CLSCompliant(false)]
  public interface ICNSignal
  {
    /// <summary>
    /// Position on the backplane
    /// </summary>
    int BackplanePinNumber { get; }

    /// <summary>
    /// Signal name
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Signal description
    /// </summary>
    string Desc { get; }

    /// <summary>
    /// Signal type
    /// </summary>
    PortType SigType { get; }
  }
}
