using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer.DataStoring;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;
using torneTec.HostCoreServer.Translation;
using torneTec.HostCoreServer.TopologyEditing;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Defines an interface system configuration objects.
    /// </summary>
    [ComVisible(true), Guid("AC7AE891-6000-40cb-ACB1-E8A2C68D0634")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISystemConfiguration : ISystemConfigurationEvents
    {
        /// <summary>
        /// Gets the type of the application by which this system configuration is used (currently Configurate or Configurationdesk5).
        /// </summary>
        [DispId(1)]
        string ApplicationType
        {
            // The value names the application that uses this configuration.
            get;
        }

        /// <summary>
        /// Gets or sets the parent application which represents this system configuration object.
        /// </summary>
        [DispId(2)]
        object ParentApplication
        {
            get;
            // ParentApplication is typed as object so that COM clients can set any application
            // object.
            set;
        }

        /// <summary>
        /// Gets or sets the identification structure.
        /// </summary>
        [ComVisible(false)]
        CfgDeskApplicationId ApplicationId
        {
            get;
            // ApplicationId is hidden from COM, so only managed callers can set it.
            set;
        }

        /// <summary>
        /// Gets a value indicating whether a configuration already exists.
        /// </summary>
        [ComVisible(false)]
        bool ConfigurationExists
        {
            // Check this before NewConfiguration or RemoveConfiguration to find out whether there
            // is a configuration to replace or remove.
            get;
        }

        /// <summary>
        /// Makes a new configuration with default values.
        /// </summary>
        [ComVisible(false)]
        void NewConfiguration();

        /// <summary>
        /// Removes an existing configuration.
        /// </summary>
        [ComVisible(false)]
        void RemoveConfiguration();

        /// <summary>
        /// Adds the specified block to the undo-able configuration.
        /// </summary>
        /// <param name="block">The block to add.</param>
        [ComVisible(false)]
        void AddToConfiguration(ISubBlock block);

        /// <summary>
        /// Adds the specified block to the undo-able configuration.
        /// </summary>
        /// <param name="blocks">The blocks to add.</param>
        [ComVisible(false)]
        void AddToConfiguration(IEnumerable<ISubBlock> blocks);

        /// <summary>
        /// Adds the specified port to the activated configuration. (only in watch and measure mode)
        /// </summary>
        /// <param name="port">Portthe port to activate.</param>
        [ComVisible(false)]
        void AddToConfiguration(IPort port);

        /// <summary>
        /// Removes the specified block from the undo-able configuration.
        /// </summary>
        /// <param name="block">The block to remove.</param>
        [ComVisible(false)]
        void RemoveFromConfiguration(ISubBlock block);

        /// <summary>
        /// Removes the specified port from the activated configuration. (only in watch and measure mode)
        /// </summary>
        /// <param name="port">Portthe port to deactivate.</param>
        [ComVisible(false)]
        void RemoveFromConfiguration(IPort port);

        /// <summary>
        /// Determines whether the specified block is in the configuration.
        /// </summary>
        /// <param name="block">The block to check.</param>
        [ComVisible(false)]
        bool IsPartOfConfiguration(ISubBlock block);

        /// <summary>
        /// Determines whether the specified port is in the configuration. (only in watch and measure mode)
        /// </summary>
        /// <param name="port">The port to check.</param>
        [ComVisible(false)]
        bool IsPartOfConfiguration(IPort port);

        /// <summary>
        /// Gets the specified sub component.
        /// </summary>
        /// <param name="componentType">The choice of the component.</param>
        /// <returns>The <see cref="ISystemConfigurationComponent">component</see> or null if there is no component matching the specified type.</returns>
        [DispId(3)]
        ISystemConfigurationComponent GetComponent(ComponentType componentType);

        /// <summary>
        /// Gets the <see cref="ITopologyBuilder"/> for action handling and recognition.
        /// </summary>
        /// <returns>The <see cref="ITopologyBuilder"/> corresponding to the given <see cref="ComponentType"/>.</returns>
        [ComVisible(false)]
        ITopologyBuilder GetTopologyBuilder(ComponentType componentType);

        /// <summary>
        /// Gets the <see cref="IHwResourceManagement"/> for this configuration.
        /// </summary>
        /// <returns>The <see cref="IHwResourceManagement"/> for the current system configuration</returns>
        [ComVisible(false)]
        IHwResourceManagement HwResourceManagement { get; }

        /// <summary>
        /// Initialize the system configuration to a default.
        /// </summary>
        [DispId(4)]
        void CreateDefaultConfiguration();

        /// <summary>
        /// Returns a new arrangement
        /// </summary>
        /// <param name="arrangementName"> Name of the new created arrangement</param>
        /// <returns>A new arrangement</returns>
        [ComVisible(false)]
        IArrangement CreateArrangement(string arrangementName);

        /// <summary>
        /// Gets all arrangements of this configuration
        /// </summary>
        /// <returns>List of subarrangements</returns>
        [ComVisible(false)]
        ICollection<IArrangement> GetArrangements();

        /// <summary>
        /// Gets the full list of top-level arrangement groups
        /// </summary>
        [ComVisible(false)]
        IEnumerable<IArrangementGroup> GetTopLevelArrangementGroups();

        /// <summary>
        /// Returns the arrangement by the given name or null of no arrangement with the name exists.
        /// </summary>
        /// <param name="Name">Arrangement name</param>
        /// <returns>The arrangement or null.</returns>
        [ComVisible(false)]
        IArrangement GetArrangementByName(string Name);

        /// <summary>
        /// Removes the specified arrangement from the configuration.
        /// </summary>
        /// <param name="arrangement"> </param>
        [ComVisible(false)]
        void Delete(IArrangement arrangement);

        /// <summary>
        /// Returns a copy of the global arrangement builder.
        /// </summary>
        /// <remarks>Getting the builder and then executing commands changes the global builder state.</remarks>
        [ComVisible(false)]
        ITopologyBuilder ArrangementBuilder { get; }

        /// <summary>
        /// Constructs a Block from the given treeItem
        /// </summary>
        /// <param name="treeItem">device specific description</param>
        /// <returns> IBlock which represents the given treeItem besides the id (Id is attached vai ConfigData)</returns>
        [ComVisible(false)]
        IBlock CreateBlock(ITreeItem treeItem);

        /// <summary>
        /// Deletes the given block
        /// </summary>
        /// <param name="block">The IBlock object to delete</param>
        [ComVisible(false)]
        void Delete(IBlock block);

        /// <summary>
        /// Gets a list of all hardware Blocks in the current configuration
        /// </summary>
        [ComVisible(false)]
        IBlockCollection GetBlockCollection(ISystemConfigurationComponent component);

        /// <summary>
        /// Creates a Link from the given ports
        /// </summary>
        /// <param name="innerPort">The inner port for the link</param>
        /// <param name="outerPort">The outer port for the link</param>
        /// <returns>A ILink object representing the created link</returns>
        [ComVisible(false)]
        ILink CreateLink(IPort innerPort, IPort outerPort);

        /// <summary>
        /// Deletes the given link
        /// </summary>
        /// <param name="link">The ILink object to delete</param>
        [ComVisible(false)]
        void Delete(ILink link);

        /// <summary>
        /// Checks a combination of 2 ports and returns its linkState
        /// </summary>
        /// <param name="outerPort">The outer port for the link</param>
        /// <param name="innerPort">The inner port for the link</param>
        [ComVisible(false)]
        LinkState CheckPortCombination(IPort outerPort, IPort innerPort);

        /// <summary>
        /// Checks a combination of 2 ports and returns its linkState in the context of all links (ignoring the links which may already exist!)
        /// </summary>
        /// <param name="outerPort">The outer port for the link</param>
        /// <param name="innerPort">The inner port for the link</param>
        /// <param name="ignoreLink">The link, which would be removed before creation of new one</param>
        [ComVisible(false)]
        ILinkStateInformation CheckPortCombination(IPort outerPort, IPort innerPort, ILink ignoreLink);

        /// <summary>
        /// gets the <see cref="ISignalChainBuilder"/> for managing extensions and incarnations of signal chain elements.
        /// </summary>
        /// <returns>The <see cref="ISignalChainBuilder"/> corresponding to the given <see cref="ComponentType"/>.</returns>
        [ComVisible(false), Obsolete("Use SignalChainBuilder property instead", true)]
        ISignalChainBuilder GetSignalChainBuilder();

        /// <summary>
        /// Gets the global <see cref="ISignalChainBuilder"/> for managing extensions and incarnations of the current component.
        /// </summary>
        /// <returns>The global <see cref="ISignalChainBuilder"/>.</returns>
        [ComVisible(false)]
        ISignalChainBuilder SignalChainBuilder { get; }

        /// <summary>
        /// Gets the general <see cref="IDataTransferManager"/>
        /// </summary>
        /// <returns>The <see cref="IDataTransferManager"/> for this configuration.</returns>
        [ComVisible(false)]
        IDataTransferManager DataTransferManager { get; }

        /// <summary>
        /// Gets a human readable explanation of why the component is in its current state.
        /// </summary>
        /// <param name="element">The element.</param>
        [ComVisible(false)]
        IEnumerable<string> GetStatusInformation(ISignalChainElement element);

        /// <summary>
        /// Gets all links/connections of a device port. Two lists containing its linked connector pins and linked device ports will be returned.
        /// </summary>
        /// <param name="devicePort"></param>
        /// <param name="connectorPins"></param>
        /// <param name="devicePorts"></param>
        [ComVisible(false)]
        void GetDevicePortConnections(IPort devicePort, out IEnumerable<IPin> connectorPins, out IEnumerable<IPort> devicePorts);

        /// <summary>
        /// Gets all connections of a connector pin. Two lists containing linked connector pins and linked device ports (in most cases there will be maximum one device port) will be returned.
        /// </summary>
        /// <param name="connectorPin"></param>
        /// <param name="connectorPins"></param>
        /// <param name="devicePorts"></param>
        [ComVisible(false)]
        void GetConnectorPinConnections(IPin connectorPin, out IEnumerable<IPin> connectorPins, out IEnumerable<IPort> devicePorts);

        /// <summary>Returns a collection which holds all <see cref="IBlock" /> objects from the current hardware configuration.</summary>
        [ComVisible(false)]
        ICollection<IBlock> GetAllBlocks();

        /// <summary>Returns a collection which holds all <see cref="IBlock" /> objects derived out of the given tree root in the given <see cref="ISystemConfigurationComponent"/>.</summary>
        /// <param name="component">The system configuration component (subsystem).</param>
        /// <param name="blockState">The state.</param>
        /// <returns>A collection of all root blocks.</returns>
        [ComVisible(false)]
        ICollection<IBlock> GetBlocksByState(ISystemConfigurationComponent component, BlockState blockState);

        /// <summary>Gets all ports of a block.</summary>
        /// <param name="block">The block to get ports for.</param>
        /// <returns>A collection of all ports of the block.</returns>
        [ComVisible(false)]
        ICollection<IPort> GetPortsFromBlock(IBlock block);

        /// <summary>Gets all links of a block.</summary>
        /// <param name="block"> The block to get links for.</param>
        /// <returns>A collection of all links of the block.</returns>
        [ComVisible(false)]
        ICollection<ILink> GetLinksFromBlock(IBlock block);

        /// <summary>
        /// Gets the specified property for the given entity within the given translation context supposed it has been translated in this context. If not translated, the original value is returned.
        /// </summary>
        /// <param name="entity">The entity to translate</param>
        /// <param name="context">The context to translate within</param>
        /// <param name="property">The property to translate</param>
        /// <returns>The propperly translated value</returns>
        [ComVisible(false)]
        object GetTranslation(object entity, ITranslationContext context, TranslatableProperty property);

        /// <summary> Occurs when the configuration has been translated with a specified translation context.</summary>
        event EventHandler<TranslationChangedEventArgs> TranslationChanged;

        /// <summary>
        /// Exports the configuration to xml file.
        /// </summary>
        /// <param name="fileType">The file type/Id of the export type.</param>
        /// <param name="path">The path where the result file should be stored</param>
        /// <param name="isCompleteConfig">Whether the complete configuration is exported.</param>
        /// <returns>True, if the export was successful, otherwise false.</returns>
        [DispId(5)]
        bool ExportFile(string fileType, string path, bool isCompleteConfig);

        /// <summary>
        /// Exports the configuration to one of the different signal chain file formats.
        /// </summary>
        /// <param name="fileName">The name of the export file.</param>
        /// <param name="exportType">The file type/Id of the export type.</param>
        /// <param name="steerer">An provided <see cref="ISteerer"/></param>
        /// <param name="parameters">Additional format parameters</param>
        /// <returns>True, if the export was successful, otherwise false.</returns>
        [ComVisible(false)]
        bool ExportSignalChain(string fileName, string exportType, torneTec.Common.Foundation.BasicDataStructureInterfaces.ISteerer steerer, params object[] parameters);

        /// <summary>
        /// Exports the configuration to one of the different topology file formats.
        /// </summary>
        /// <param name="component">The <see cref="ITopologyComponent"/> the topology of which shall be exported</param>
        /// <param name="fileName">The name of the export file.</param>
        /// <param name="exportType">The file type/Id of the export type.</param>
        /// <param name="steerer">An provided <see cref="ISteerer"/></param>
        /// <param name="parameters">Additional format parameters</param>
        /// <returns>True, if the export was successful, otherwise false.</returns>
        [ComVisible(false)]
        bool ExportTopology(ITopologyComponent component, string fileName, string exportType, torneTec.Common.Foundation.BasicDataStructureInterfaces.ISteerer steerer, params object[] parameters);

        /// <summary>
        /// Imports a topology into the given slot
        /// </summary>
        /// <param name="component">The <see cref="ITopologyComponent"/> the topology of which shall be Imported</param>
        /// <param name="fileName">The name of the import file.</param>
        /// <param name="importType">The file type/Id of the import type.</param>
        /// <param name="steerer">An provided <see cref="ISteerer"/></param>
        /// <param name="parameters">Additional format parameters</param>
        /// <returns>True, if the import was successful, otherwise false.</returns>
        [ComVisible(false)]
        bool ImportTopology(ITopologyComponent component, string fileName, string importType, torneTec.Common.Foundation.BasicDataStructureInterfaces.ISteerer steerer, params object[] parameters);

        /// <summary>
        /// Occurs when the configuration was changed.
        /// </summary>
        event EventHandler ConfigurationDirty;

        /// <summary>
        /// Gets an instance of the inspector concept
        /// </summary>
        torneTec.HostCoreServer.SystemConfiguration.Consistency.IInspector ConsistencyInspector { get; }

        /// <summary>
        /// Logs the status of all signal chain elements to the trace.
        /// </summary>
        [ComVisible(false)]
        void LogSignalChainStatus();
    }
}
