using System;

namespace torneTec.HostCoreServer.HWSystem
{
#pragma warning disable 436 //  conflicts with imported type
  /// <summary>
  /// Delegate that handles the reservation of connector arrays of a board.
  /// </summary>
  [CLSCompliant(false)]
  public delegate void ReserveArray(uint size);
#pragma warning restore 436
}
