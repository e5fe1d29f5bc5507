using System;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// This class is the base for a migrate entry.
    /// </summary>
    internal struct NodeMigrateInfo
    {
        #region private fields
        /// <summary>
        /// As a struct, a default instance holds version 0 and a null ID.
        /// </summary>
        private int versionNumber;
        private string migrateID;
        #endregion

        #region constructors/destructors
        /// <summary>
        /// Calling the constructor with the version and the migrate plugin Id
        /// </summary>
        /// <param name="versionNumber">version number</param>
        /// <param name="migrateID">plugin ID</param>
        public NodeMigrateInfo(int versionNumber, string migrateID)
        {
            // Stores the values unchanged, with no range or null checks.
            this.versionNumber = versionNumber;
            this.migrateID = migrateID;
        }
        #endregion

        #region public properties
        /// <summary>
        /// returns the version
        /// </summary>
        public int Version
        {
            get { return versionNumber; }
        }

        /// <summary>
        /// returns the migrate plugin ID
        /// </summary>
        public string MigrateID
        {
            get { return migrateID; }
        }
        #endregion
    }

    /// <summary>
    /// This class holds a seires of all migrate entries of a board.
    /// </summary>
    internal class PluginMigrateTable
    {
        #region private fields
        /// <summary>
        /// Five independent entries, one per node group, set only in the constructor. The instance
        /// does not change after it is built.
        /// </summary>
        NodeMigrateInfo configOfModule;
        NodeMigrateInfo configOfChannel;
        NodeMigrateInfo modulePortConfigOfModule;
        NodeMigrateInfo modulePortConfigOfChannel;
        NodeMigrateInfo mountingParameters;
        #endregion

        #region constructors/destructors
        /// <summary>
        /// Initializes the instance
        /// </summary>
        /// <param name="configOfModule">all nodes of a module node config</param>
        /// <param name="configOfChannel">all nodes of a module configured channel</param>
        /// <param name="modulePortConfigOfModule">all nodes of a module portconfig</param>
        /// <param name="modulePortConfigOfChannel">all nodes of a module ports configured pins</param>
        public PluginMigrateTable(NodeMigrateInfo configOfModule, NodeMigrateInfo configOfChannel, NodeMigrateInfo modulePortConfigOfModule, NodeMigrateInfo modulePortConfigOfChannel, NodeMigrateInfo mountingParameters)
        {
            // Each argument is a struct, so the table holds its own copy, and later changes to the
            // caller's variable do not reach it.
            this.configOfModule = configOfModule;
            this.configOfChannel = configOfChannel;
            this.modulePortConfigOfModule = modulePortConfigOfModule;
            this.modulePortConfigOfChannel = modulePortConfigOfChannel;
            this.mountingParameters = mountingParameters;
        }
        #endregion

        #region public properties
        /// <summary>
        /// property to access the module configuration
        /// </summary>
        public NodeMigrateInfo ConfigOfModule
        {
            get { return configOfModule; }
        }

        /// <summary>
        /// property to access channel configuration
        /// </summary>
        public NodeMigrateInfo ConfigOfChannel
        {
            get { return configOfChannel; }
        }

        /// <summary>
        /// property to access module portconfiguration
        /// </summary>
        public NodeMigrateInfo ModulePortConfigOfModule
        {
            get { return modulePortConfigOfModule; }
        }

        /// <summary>
        /// property to access module portconfiguration of a channel
        /// </summary>
        public NodeMigrateInfo ModulePortConfigOfChannel
        {
            // Kept even though nothing here reads it. The attribute only silences the
            // code-analysis warning about uncalled code.
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "The code fragment belongs to a collection of patterns which help to create various modul plugins.")]
            get { return modulePortConfigOfChannel; }
        }

        /// <summary>
        /// property to access mounting parameter information
        /// </summary>
        public NodeMigrateInfo MountingParameters
        {
            get { return mountingParameters; }
        }
        #endregion
    }
}
