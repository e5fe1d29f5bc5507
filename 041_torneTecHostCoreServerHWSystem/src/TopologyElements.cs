using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// GetElements without an element type: all elements of the topology.
  /// </summary>
  [CLSCompliant(false)]
  public static class TopologyElements
  {
    /// <summary>
    /// All elements of the topology, whatever their type (the same as GetElements(null)).
    /// </summary>
    public static ICollection<IHardwareObject> GetElements(this ITopology topology)
    {
      return topology.GetElements(null);
    }
  }
}
