using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents the hardware system configuration. Main plugin interface for HW configuration COM Server.
  /// </summary>
  [Guid("F1B650B4-31B6-4c7f-92DC-3DFC6057D404")] // {F1B650B4-31B6-4c7f-92DC-3DFC6057D404}
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [CLSCompliant(false)]
  public interface IComHWSystem
  {
    /// <summary>
    /// Exports the topology hierarchy.
    /// </summary>
    [DispId(1)]
    ITopology Topology { get; }
  }
}
