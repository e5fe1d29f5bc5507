using System;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// Represents the interface for board plugins. This interface provides initialization methods for Board.
  /// </summary>
  [CLSCompliant(false)]
  public interface IBoardPlugin : IGeneralConfigPlugin,IVersionCompare, IConfigPluginBase, IMeasurementDataPluginBase, IRoutingPlugin
  {
    /// <summary>
    /// Name of the board i.e. SCALEXIO DIO Board
    /// </summary>
    string BoardType { get; }

    /// <summary>
    /// Gets the type of the connector.
    /// </summary>
    /// <returns>Front for standard connectors or rear for C cabinet connectors.</returns>
    ConnectorType GetConnectorType(IConnector connector);
  }
}
