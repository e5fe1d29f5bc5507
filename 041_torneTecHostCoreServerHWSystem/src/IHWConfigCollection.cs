using System;
using System.Collections;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// The configured modules of the HW system (<see cref="IModuleBlock"/> items).
  /// </summary>
  [CLSCompliant(false)]
  public interface IHWConfigCollection : IEnumerable
  {
  }
}
