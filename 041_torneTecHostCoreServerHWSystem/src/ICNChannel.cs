using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// MC Channel
  /// </summary>
  [CLSCompliant(false)]
  public interface ICNChannel
  {
    /// <summary>
    /// Gets the channel number
    /// </summary>
    uint ChannelNumber { get; }

    /// <summary>
    /// Gets a list of all signals contained in this MC channel
    /// </summary>
    ICollection<ICNSignal> Signals { get; }
  }
}
