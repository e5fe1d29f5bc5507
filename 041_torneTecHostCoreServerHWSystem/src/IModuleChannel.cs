using torneTec.HostCoreServer.SystemConfiguration;
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a channel of a module block.
  /// </summary>
  [CLSCompliant(false)]
  public interface IModuleChannel : ISubBlock, ISignalChainElement
  {
    /// <summary>
    /// Number of the channel.
    /// </summary>
    uint ChannelNo { get; }

    /// <summary>
    /// Ports of the channel.
    /// </summary>
    IList<IModulePort> ModulePorts { get; }

    /// <summary>
    /// Slot relative to the module.
    /// </summary>
    uint RelativeSlot { get; }

    /// <summary>
    /// Whether the channel is used in the configuration (023 exports used channels).
    /// </summary>
    bool IsUsed { get; }

    /// <summary>
    /// Connector ports of the channel.
    /// </summary>
    IList<IConnectorPort> ConnectorPorts { get; }
  }
}
