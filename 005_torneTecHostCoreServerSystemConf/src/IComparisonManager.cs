using System;
using System.Runtime.InteropServices;


namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Defines an interface to transfer comparison results which were determined by the components.
    /// </summary>
    [ComVisible(true), Guid("8F17B9A9-CCB3-4065-9557-B53E6B206768")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IComparisonManager
    {
        /// <summary>
        /// Opens a equal/match section for the given block.
        /// </summary>
        /// <param name="block">The block.</param>
        void OpenMatch(IBlock block);

        /// <summary>
        /// Closes an equal/match section for the given block.
        /// </summary>
        /// <param name="block"> The block.</param>
        void CloseMatch(IBlock block);

        /// <summary>
        /// Opens a missing section for the given block.
        /// </summary>
        /// <param name="block">The block.</param>
        void OpenMissing(IBlock block);
        /// <summary>
        /// Closes a missing section for the given block.
        /// If there is no content in the section, it will be removed.
        /// </summary>
        /// <param name="block">The block.</param>
        void CloseMissing(IBlock block);

        /// <summary>
        /// Logs the provided message.
        /// </summary>
        /// <param name="msg">The message.</param>
        void AddMessage(IMessageParameters msg);

        /// <summary>
        /// Opens a missing section for the given subblock.
        /// </summary>
        /// <param name="subBlock">The sub block.</param>
        void OpenMissing(ISubBlock subBlock);

        /// <summary>
        /// Closes a missing section for the given subblock.
        /// </summary>
        /// <param name="subBlock">The sub block.</param>
        void CloseMissing(ISubBlock subBlock);

        /// <summary>
        /// Opens a missing section for the given port.
        /// </summary>
        /// <param name="port">The port.</param>
        void OpenMissing(IPort port);

        /// <summary>
        /// Closes a missing section for the given port.
        /// If there is no content in the section, it will be removed.
        /// </summary>
        /// <param name="port">The port.</param>
        void CloseMissing(IPort port);

        /// <summary>
        /// Adds the given consistency value to the report
        /// </summary>
        /// <param name="config">The loaded configuration</param>
        /// <param name="referenceBlock">The reference setup</param>
        void DifferenceFound(IConsistentValue config, IConsistentValue referenceBlock);

        /// <summary>
        /// Opens a section of the specified component
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="ModuleName">Human readable name of the module</param>
        /// <param name="MainModuleNumber">Global nummer of the module</param>
        /// <param name="SubModuleNumber">Local number of the module</param>
        void OpenComponent(ISystemConfigurationComponent component, string ModuleName, int MainModuleNumber, int SubModuleNumber);
        /// <summary>
        /// Closes a section of the specified component
        /// If there is no content in the section, it will be removed.
        /// </summary>
        /// <param name="component">The component.</param>
        void CloseComponent(ISystemConfigurationComponent component);

        /// <summary>
        /// Opens a message context, to allow grouping of messages that somehow relate to each other (e.g., module has same messages as influencing device).
        /// The method returns a context id (arbitrary string) that must be used to close the context again.
        /// </summary>
        /// <param name="msg">The message that is used to create the message starter.</param>
        /// <param name="moduleNmae">The name of the module.</param>
        /// <param name="mainModuleNumber">The global number of the module.</param>
        /// <param name="subModuleNumber">The local number of the module.</param>
        /// <returns>Context ID of the opened context</returns>
        string OpenContext(IMessageParameters msg, string moduleNmae, int mainModuleNumber, int subModuleNumber);
        /// <summary>
        /// Closes a context that was opened by OpenContext (context ID must be used to identify the context)
        /// </summary>
        /// <param name="contextId">Context ID of the context to close</param>
        void CloseContext(string contextId);
    }
}
