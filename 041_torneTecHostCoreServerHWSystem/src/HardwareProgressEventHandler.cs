using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Delegate that handles the <see cref="IHWSystem.Progress"/> event.
  /// </summary>
  [Guid("6EC8DC0E-6AFC-42cc-8B89-CF68B9637BA9")]
  [ComVisible(true)]
  public delegate void HardwareProgressEventHandler(object source,HWSystemProgressEventArgs args);
}
