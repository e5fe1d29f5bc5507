using System;
using System.Diagnostics.CodeAnalysis;


namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Immutable pairing of a resource version number with a migrate ID string. As a struct, its
    /// default value has version 0 and a null ID.
    /// </summary>
    internal struct NodeMigrateInfo
    {
        /// <summary>
        /// New:	Constructor.
        /// </summary>
        /// 
        /// <param name="versionNumber"> The resource version number </param>
        /// <param name="migrateID"> The migrate info ID </param>
        public NodeMigrateInfo(int versionNumber, string migrateID)
        {
            this.versionNumber = versionNumber;
            this.migrateID = migrateID;
        }

        /// <summary>
        /// New:	Gets the version number.
        /// </summary>
        public int Version
        {
            get { return versionNumber; }

        }

        /// <summary>
        /// New:	Gets the migrate facility ID.
        /// </summary>
        public string MigrateID
        {
            get { return migrateID; }
        }

        private int versionNumber;
        private string migrateID;
    }

    /// <summary>
    /// Holds the five migrate descriptors for one plugin. Each is a value copy that is fixed after
    /// construction.
    /// </summary>
    internal class PluginMigrateTable
    {
        /// <summary>
        /// New:	Constructor.
        /// </summary>
        /// 
        /// <param name="configOfModule"> Migrate info for module configuration </param>
        /// <param name="configOfChannel"> Migrate info for module configuration (children) </param>
        /// <param name="modulePortConfigOfModule"> Migrate info for module port configuration </param>
        /// <param name="modulePortConfigOfChannel"> Migrate info for module port configurations (children) </param>
        /// <param name="mountingParameters"> Migrate info for mounting parameters </param>
        public PluginMigrateTable(NodeMigrateInfo configOfModule, NodeMigrateInfo configOfChannel,
            NodeMigrateInfo modulePortConfigOfModule, NodeMigrateInfo modulePortConfigOfChannel,
            NodeMigrateInfo mountingParameters)
        {
            this.configOfModule = configOfModule;
            this.configOfChannel = configOfChannel;
            this.modulePortConfigOfModule = modulePortConfigOfModule;
            this.modulePortConfigOfChannel = modulePortConfigOfChannel;
            this.mountingParameters = mountingParameters;
        }

        /// <summary>
        /// New:	Gets the migrate info for module configuration.
        /// </summary>
        public NodeMigrateInfo ConfigOfModule
        {
            get { return configOfModule; }
        }

        /// <summary>
        /// New:	Gets migrate info for module configuration (children).
        /// </summary>
        public NodeMigrateInfo ConfigOfChannel
        {
            get { return configOfChannel; }
        }

        /// <summary>
        /// New:	Gets migrate info for module port configuration.
        /// </summary>
        public NodeMigrateInfo ModulePortConfigOfModule
        {
            get { return modulePortConfigOfModule; }
        }

        /// <summary>
        /// New:	Gets migrate info for module port configurations (children).
        /// </summary>
        public NodeMigrateInfo ModulePortConfigOfChannel
        {
            // The suppression keeps this getter even though no caller is shown, so removing it
            // would change the pattern set this file belongs to.
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "The code fragment belongs to a collection of patterns which help to create various modul plugins.")]
            get { return modulePortConfigOfChannel; }
        }

        /// <summary>
        /// New:	Gets Migrate info for mounting parameters.
        /// </summary>
        public NodeMigrateInfo MountingParameters
        {
            get { return mountingParameters; }
        }

        /// <summary>
        /// The fields are never reassigned after the constructor, so each getter returns the value
        /// that was passed in.
        /// </summary>
        private NodeMigrateInfo configOfModule;
        private NodeMigrateInfo configOfChannel;
        private NodeMigrateInfo modulePortConfigOfModule;
        private NodeMigrateInfo modulePortConfigOfChannel;
        private NodeMigrateInfo mountingParameters;
    }
}
