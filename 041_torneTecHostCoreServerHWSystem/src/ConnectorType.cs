namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents the type of the connector
  /// </summary>
  public enum ConnectorType
  {
    /// <summary>
    /// Connector is in front of rack
    /// </summary>
    Front=0,

    /// <summary>
    /// Connector is on the back of the rack
    /// </summary>
    Rear=1, 

    /// <summary>
    /// Other connector types
    /// </summary>
    Other=2
  }
}
