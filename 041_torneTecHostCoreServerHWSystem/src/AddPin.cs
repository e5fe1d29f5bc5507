using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Delegate that adds a pin to a connector.
  /// </summary>
  [CLSCompliant(false)]
  public delegate IConnectorPin AddPin(string name, string signalName, string signalDescription, ConnectorPinType myConnectorPinType, uint pinNo);
}
