namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Class providing string keys for rack specific data.
  /// </summary>
  public static class RackData
  {
    /// <summary>
    /// Name of the rack.
    /// </summary>
    public const string Name = "General\\Name";

    /// <summary>
    /// Configuration ID of the rack.
    /// </summary>
    public const string ConfigID = "General\\ConfigID";

    /// <summary>
    /// Routing ID of the rack.
    /// </summary>
    public const string RoutingID = "General\\RoutingID";
  }
}
