using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Class providing string keys for Topology specific data.
  /// </summary>
  public static class TopologyData
  {
    /// <summary>
    /// The name of the hardware system.
    /// </summary>
    public const string Name = "General\\Name";

    
  }
}
