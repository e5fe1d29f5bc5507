using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// COM event source of the hardware system.
  /// </summary>
  [ComVisible(true)]
  [Guid("DAE3267A-9F39-45a9-92FE-75B99B15256F")]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IHWSystemComEventSource
  {
    /// <summary>
    /// Signals progress of the hardware system.
    /// </summary>
    [DispId(1)]
    void Progress(object source, HWSystemProgressEventArgs args);
  }
}
