using System.Collections.Generic;
using torneTec.HostCoreServer.SystemConfiguration;
using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a 144 or 96 pin connector. Connectors are located on connection boards.
  /// Connectors are read only.
  /// </summary>
  [CLSCompliant(false)]
  public interface IConnector : IHardwareObject, ITreeItem
  {

    /// <summary>
    /// List of all pins of the connector.
    /// </summary>
    IList<IConnectorPin> Pins { get;}

    /// <summary>
    /// Front connector placed in the rack (standard) or rear connector placed on the back of the rack (system C).
    /// </summary>
    ConnectorType ConnectorType { get; }
  }
}
