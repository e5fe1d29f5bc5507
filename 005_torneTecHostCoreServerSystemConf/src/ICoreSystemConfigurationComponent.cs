using System; using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer.DataStoring;
using torneTec.HostCoreServer.TopologyEditing;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;
using torneTec.HostCoreServer.Translation;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Defines an interface to access all system configuration components for implementation purposes.
  /// </summary>
  public interface ICoreSystemConfigurationComponent : ISystemConfigurationComponent
  {
    /// <summary>
    /// Gets the <see cref="ComponentType"/> of the component.
    /// </summary>
    ComponentType ComponentType
    {
      // The value selects which kind of configuration this component builds;
      // ISystemConfiguration.GetComponent looks components up by this type.
      get;
    }

    /// <summary>
    /// Initializes the component.
    /// </summary>
    void Init();

    /// <summary>
    /// Constructs a block from the specified <paramref name="treeItem"/>.
    /// </summary>
    /// <param name="treeItem">Device specific description.</param>
    /// <returns>The <see cref="IBlock"/> which represents the specified <paramref name="treeItem"/></returns>
    IBlock CreateBlock(ITreeItem treeItem);

    /// <summary>
    /// Deletes the specified <see cref="IBlock">block</see>.
    /// </summary>
    /// <param name="block">The <see cref="IBlock"/> object to delete.</param>
    void DeleteBlock(IBlock block);

    /// <summary>
    /// Returns the block by the specified<paramref name="id"/>.
    /// </summary>
    IBlock GetBlock(string id);

    /// <summary>
    /// Returns a port by its ID. Null will be returned if no port with the ID exists.
    /// </summary>
    /// <param name="ID">The port id.</param>
    /// <returns>The requested inner port.</returns>
    ICorePort GetInnerPort(string ID);

    /// <summary>
    /// Returns a port by its ID. Null will be returned if no port with the ID exists.
    /// </summary>
    /// <param name="ID">The port id.</param>
    /// <returns>The requested outer port.</returns>
    ICorePort GetOuterPort(string ID);

    /// <summary>
    /// Gets the notes for the given <paramref name="element"/>.
    /// </summary>
    /// <param name="element">The element.</param>
    IEnumerable<ICoreMessageContainer> GetStatusInformation(ISignalChainElement element);

    /// <summary>
    /// Implements the view of installed and selected plugins. 
    /// </summary>
    ICollection ShowInstalledPlugins();

    /// <summary>Informs all clients that the whole configuration was changed, e.g., using TRC</summary>
    event EventHandler<BlockChangedEventArgs> ConfigurationChanged;

    /// <summary>Informs all clients that the tree was changed</summary>
    event EventHandler<TreesChangedEventArgs> TopologyChanged;
    /// <summary>
    /// Gets the <see cref="ITopologyBuilder"/> for topology building in this component.
    /// </summary>
    /// <returns>The component's topology builder.</returns>
    ITopologyBuilder TopologyBuilder
    {
      // Each component has its own topology builder, separate from the global ArrangementBuilder
      // of the system configuration.
      get;
    }

    /// <summary>
    /// Gets the <see cref="ICoreSignalChainBuilder"/> for managing extensions and incarnations of the current component.
    /// </summary>
    ICoreSignalChainBuilder SignalChainBuilder
    {
      // This builder is component specific; the global one is
      // ISystemConfiguration.SignalChainBuilder.
      get;
    }

    /// <summary>
    /// Returns all transfer types which are supported by this component for a send from all the given <paramref name="entities"/>
    /// to the <paramref name="reference"/>.
    /// </summary>
    IEnumerable<IDataTransferType> GetProvidedTransferTypes(ICollection<ISignalChainElement> entities, ISignalChainElement reference);

    /// <summary>
    /// Executes the selected data transfer.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="receiver"></param>
    /// <param name="transferType"></param>
    void ExecuteDataTransfer(ICollection<ISignalChainElement> sender, ISignalChainElement receiver, IDataTransferType transferType);

    /// <summary>
    /// Fills the data of a <see cref="ISignalChainElement"/> into the given <see cref="IConsistentNode"/>.
    /// </summary>
    /// <param name="entity">The component-specific element whose data shall be read.</param>
    /// <param name="data">The data object in which to store the data.</param>
    void FillDataSet(ISignalChainElement entity, IConsistentNode data);
    /// <summary>
    /// Applies the data of a <see cref="ISignalChainElement"/> to the given <see cref="IConsistentNode"/>.
    /// </summary>
    /// <param name="entity">The component-specific element whose data shall be written.</param>
    /// <param name="data">The data object which stores the data.</param>
    void ApplyDataSet(ISignalChainElement entity, IConsistentNode data);
  }
}
