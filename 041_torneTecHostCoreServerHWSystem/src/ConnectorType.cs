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
    Other=2,

    /// <summary>
    /// The connector has no type (e.g. on a slot that has no connector)
    /// </summary>
    Undefined = 3,
    NotDefined = Undefined,
    None = Undefined,

    /// <summary>
    /// Front connector (FCON); the standard connector of a unit
    /// </summary>
    FC = Front,
    Standard = Front,

    /// <summary>
    /// Connector of a computation node (MC)
    /// </summary>
    CMC = 4,
    MC = CMC,

    /// <summary>
    /// Slot channel connector
    /// </summary>
    SlotChannel = 5,

    /// <summary>
    /// Power connector
    /// </summary>
    Power = 6,

    /// <summary>
    /// Independent module supply connector
    /// </summary>
    IndependentModuleSupply = 7,

    /// <summary>
    /// Screw connector (foot connector)
    /// </summary>
    ScreewStandard = 8,

    /// <summary>
    /// Remote control short pin connector (system monitoring)
    /// </summary>
    RemoteControlShortPin = 9,

    /// <summary>
    /// Backplane connector
    /// </summary>
    BackplanePin = 10,

    /// <summary>
    /// Object connector
    /// </summary>
    ObjectPin = 11
  }
}
