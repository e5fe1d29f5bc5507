namespace torneTec.HostCoreServer.HWSystem
{

  /// <summary>
  /// Represents the type of the pin.
  /// </summary>
  public enum ConnectorPinType
  {
    /// <summary>
    /// Connector Pin has systemType Standard
    /// </summary>
    Connector = 0, //Standard
    /// <summary>
    /// Connector Pin has systemType A
    /// </summary>
    SystemA = 1, //A
    /// <summary>
    /// Connector Pin has systemType B
    /// </summary>
    SystemB = 2, //B
    /// <summary>
    /// Connector Pin has systemType C
    /// </summary>
    SystemC = 3  //C
  }
}
