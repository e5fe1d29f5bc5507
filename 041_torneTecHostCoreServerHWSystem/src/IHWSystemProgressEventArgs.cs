using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Arguments of a hardware system progress event.
  /// </summary>
  [ComVisible(true)]
  [Guid("F5818951-FB89-4fae-A12E-74B8F26B930B")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IHWSystemProgressEventArgs
  {
    /// <summary>
    /// Progress value.
    /// </summary>
    [DispId(1)]
    int Progress { get; }

    /// <summary>
    /// Type of the progress event.
    /// </summary>
    [DispId(2)]
    HWProgessType Type { get; }
  }
}
