using torneTec.HostCoreServer.SystemConfiguration;
using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a general configuration block of a hardware object.
  /// </summary>
  [CLSCompliant(false)]
  public interface IGeneralConfigBlock : IBlock, ISubBlock, ISignalChainElement, IHardwareConfig
  {
    /// <summary>
    /// Position of the module.
    /// </summary>
    ModulePosition ModulePosition { get; }

    /// <summary>
    /// Finds the hardware object the block belongs to.
    /// </summary>
    [CLSCompliant(false)]
    IHardwareObject FindHardwareObject();
  }
}
