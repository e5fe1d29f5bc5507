using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a single pin of a connector.
  /// </summary>
  [CLSCompliant(false)]
  public interface IConnectorPin
  {
    /// <summary>
    /// Name of the pin.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Name of the signal connected to the pin.
    /// </summary>
    string SignalName { get; }

    /// <summary>
    /// Description of the signal connected to the pin.
    /// </summary>
    string SignalDescription { get; }

    /// <summary>
    /// Type of the pin.
    /// </summary>
    ConnectorPinType ConnectorPinType { get; }
  }
}
