using torneTec.HostCoreServer.SystemConfiguration;
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents the configuration block of a hardware module.
  /// </summary>
  [CLSCompliant(false)]
  public interface IModuleBlock : IGeneralConfigBlock, IBlock, ISubBlock, ISignalChainElement, IHardwareConfig, ITreeItem
  {
    /// <summary>
    /// Initialization parameters of the module.
    /// </summary>
    HWModuleInitParameter ModuleInformation { get; }

    /// <summary>
    /// Finds the host computation module of the block.
    /// </summary>
    IHWModule FindSCModule();

    /// <summary>
    /// Channels of the module.
    /// </summary>
    IList<IModuleChannel> Channels { get; }

    /// <summary>
    /// Ports of the module.
    /// </summary>
    IList<IModulePort> ModulePorts { get; }

    /// <summary>
    /// Connector ports of the module.
    /// </summary>
    IList<IConnectorPort> ConnectorPorts { get; }

    /// <summary>
    /// All ports of the module.
    /// </summary>
    IList<IModulePort> AllModulePorts { get; }

    /// <summary>
    /// Type of the module.
    /// </summary>
    [Obsolete("Use TreeItemType or ModulePosition.ModuleType instead")]
    string ModuleType { get; }
  }
}
