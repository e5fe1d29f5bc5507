using torneTec.HostCoreServer.SystemConfiguration;
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a channel of a hardware module.
  /// </summary>
  [CLSCompliant(false)]
  public interface IHWChannel : ITreeItem
  {
    /// <summary>
    /// Connector pins of the channel.
    /// </summary>
    ICollection<IConnectorPin> Pins { get; }

    /// <summary>
    /// Signals of the channel.
    /// </summary>
    ICollection<IHWSignal> Signals { get; }

    /// <summary>
    /// Number of the channel.
    /// </summary>
    uint ChannelNo { get; }

    /// <summary>
    /// Slot relative to the module.
    /// </summary>
    uint RelativeSlot { get; }

    /// <summary>
    /// Hardware module the channel belongs to.
    /// </summary>
    IHWModule Parent { get; }
  }
}
