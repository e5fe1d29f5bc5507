using torneTec.HostCoreServer.HWSystem.Plugin;
using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents the plugin of a connector.
  /// </summary>
  [CLSCompliant(false)]
  public interface IConnectorPlugin : IVersionCompare
  {
    /// <summary>
    /// Creates the pins of the connector.
    /// </summary>
    /// <param name="arrayCreator">Delegate that reserves the pin array.</param>
    /// <param name="creator">Delegate that adds a single pin.</param>
    void CreateConnectorPins(ReserveArray arrayCreator, AddPin creator);
  }
}
