using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Type of a hardware progress event.
  /// </summary>
  [Guid("36FD38B9-AAE1-4376-B864-F6A52B099BD2")]
  [ComVisible(true)]
  public enum HWProgessType
  {
    /// <summary>
    /// Unspecified HW progress event.
    /// </summary>
    None,
    /// <summary>
    /// Signals that the a routing operation is progress.
    /// </summary>
    Routing
  }
}
