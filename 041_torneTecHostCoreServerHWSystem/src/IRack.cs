using torneTec.HostCoreServer.SystemConfiguration;
using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a rack of the topology. The boards plugged into the rack are its sub tree items.
  /// </summary>
  [CLSCompliant(false)]
  public interface IRack : IHardwareObject, ITreeItem
  {
  }
}
