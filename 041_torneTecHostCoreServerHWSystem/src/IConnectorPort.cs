using torneTec.HostCoreServer.SystemConfiguration;
using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Port of a ConnectorPin. Represents a physical SimBus connection.
  /// </summary>
  [CLSCompliant(false)]
  public interface IConnectorPort : ICorePort, IPort, ISignalChainElement
  {
    /// <summary>
    /// The connector pin the port belongs to 
    /// </summary>
    IConnectorPin GetConnectorPin();
    
    /// <summary>
    /// Position of the connector port.
    /// </summary>
    SignalPosition Position { get; }
  }
}
