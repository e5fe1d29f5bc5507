using System;

namespace torneTec.HostCoreServer.SystemConfiguration {
  /// <summary>
  /// Describes an interface for events of the system configuration.
  /// </summary>
  public interface ISystemConfigurationEvents {
    /// <summary>Occurs when the configuration elements changed</summary>
    event EventHandler<ArrangementsChangedEventArgs> ArrangementsChanged;

    /// <summary>Occurs when arrangement details of the <see cref="ISignalChainElement"/>s changed</summary>
    event EventHandler<ArrangementItemsChangedEventArgs> ArrangementItemsChanged;

    /// <summary>Occurs when the configuration elements changed</summary>
    event EventHandler<ConfigurationElementsChangedEventArgs> ConfigurationElementsChanged;

    /// <summary>Informs all clients that the an item in the tree-structure was changed</summary>
    event EventHandler<TreesChangedEventArgs> TreesChanged;

    /// <summary>
    /// Informs all clients that a block changed.
    /// Only blocks which derive from this class can fire such events
    /// </summary>
    event EventHandler<BlockChangedEventArgs> BlockChanged;

    /// <summary> Informs all clients that the links-structure of a block was changed </summary>
    event EventHandler<LinksChangedEventArgs> LinksChanged;
  }
}
