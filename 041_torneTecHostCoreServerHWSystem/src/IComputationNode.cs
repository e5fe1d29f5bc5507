using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Component of an torneTec MicroComputationModule
  /// </summary>
  [CLSCompliant(false)]
  public interface IComputationNode : IHardwareObject, torneTec.HostCoreServer.SystemConfiguration.ITreeItem
  {
    /// <summary>
    /// Gets all components hold by an MicroComputationModule
    /// </summary>
    ICollection<ICNComponent> Components { get; }

    /// <summary>
    /// Gets the converted signal for a specified channel, on the module.
    /// </summary>
    void FindCNSignalPosition(int backplaneNumber, out uint unitNo, out uint localChannelNo, out string converterType);

    /// <summary>
    /// Gets the backplane number for a specified converter and channel.
    /// </summary>
    int FindBackPlanePinNumber(string converterType, uint unitNo, uint localChannelNo);
  }
}
