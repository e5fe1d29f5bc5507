using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a hardware module.
  /// </summary>
  [CLSCompliant(false)]
  public interface IHWModule : IHardwareObject, ITreeItem
  {
    /// <summary>
    /// Channels of the module.
    /// </summary>
    IList<IHWChannel> Channels { get; }

    /// <summary>
    /// Signals of the module.
    /// </summary>
    IList<IHWSignal> Signals { get; }

    /// <summary>
    /// Number of connector pins.
    /// </summary>
    int ConnPinCount { get; }

    /// <summary>
    /// Connector pins of the module.
    /// </summary>
    IList<IConnectorPin> Pins { get; }

    /// <summary>
    /// Name of the module.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Plugin of the module.
    /// </summary>
    IHWModulePlugin Plugin { get; }

    /// <summary>
    /// Gets the channel with the given number.
    /// </summary>
    /// <param name="channelNo">Number of the channel.</param>
    IHWChannel GetHWChannel(uint channelNo);
  }
}
