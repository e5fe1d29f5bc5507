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
    SystemC = 3,  //C
    /// <summary>
    /// Signal pin
    /// </summary>
    Signal = 4,
    SignalPin = Signal,
    /// <summary>
    /// Power supply pin
    /// </summary>
    Power = 5,
    PowerPin = Power,
    Supply = Power,
    /// <summary>
    /// Ground pin
    /// </summary>
    Ground = 6,
    GND = Ground,
    /// <summary>
    /// Input pin
    /// </summary>
    Input = 7,
    /// <summary>
    /// Output pin
    /// </summary>
    Output = 8,
    /// <summary>
    /// CAN pin
    /// </summary>
    CAN = 9,
    /// <summary>
    /// Communication pin
    /// </summary>
    CommunicationPin = 10,
    /// <summary>
    /// Short pin
    /// </summary>
    ShortPin = 11,
    /// <summary>
    /// Active fixed (software) pin
    /// </summary>
    ActiveFixed = 12,
    /// <summary>
    /// PANIOP pin
    /// </summary>
    PANIOPPin = 13,
    /// <summary>
    /// Soft wired pin
    /// </summary>
    SoftWired = 14
  }
}
