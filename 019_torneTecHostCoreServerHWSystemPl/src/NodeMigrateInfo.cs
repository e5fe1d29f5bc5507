/*
 * Holds migration data for configuration tree nodes. NodeMigrateInfo pairs a version number with a
 * migration ID, and PluginMigrateTable groups five such pairs: module and channel configuration,
 * module-port configuration of module and of channel, and mounting parameters. Every value is set
 * in a constructor and only read afterwards. Defining CODE_ANALYSIS here keeps the SuppressMessage
 * attribute below in the build, since that attribute is conditional on this symbol.
 */
#define CODE_ANALYSIS

using System.Diagnostics.CodeAnalysis;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// contains migration information of a configtree node
    /// </summary>
    internal struct NodeMigrateInfo
    {
        /// <summary>
        /// A default NodeMigrateInfo, such as an unset struct field, has Version 0 and a null
        /// MigrateID.
        /// </summary>
        private int versionNumber;
        private string migrateID;

        public NodeMigrateInfo(int versionNumber, string migrateID)
        {
            this.versionNumber = versionNumber;
            this.migrateID = migrateID;
        }

        /// <summary>
        /// gets the Version information
        /// </summary>
        public int Version 
        {
            get 
            {
                return this.versionNumber;
            }
        }

        /// <summary>
        /// gets the Migration ID
        /// </summary>
        public string MigrateID
        {
            get
            {
                return this.migrateID;
            }
        }
    }

    /// <summary>
    /// conatins migration information of all the ConfigTree nodes
    /// </summary>
    internal class PluginMigrateTable
    {
        /// <summary>
        /// These are struct fields, so each getter hands out a copy; that copy cannot alter the
        /// table, since NodeMigrateInfo has no setters.
        /// </summary>
        private NodeMigrateInfo configOfModule;
        private NodeMigrateInfo configOfChannel;
        private NodeMigrateInfo modulePortConfigOfModule;
        private NodeMigrateInfo modulePortConfigOfChannel;
        private NodeMigrateInfo mountingParameters;
        
        /// <summary>
        /// All five parameters share one type, so passing them in a different order still compiles
        /// but stores each entry under the wrong property.
        /// </summary>
        public PluginMigrateTable(NodeMigrateInfo configOfModule, NodeMigrateInfo configOfChannel, NodeMigrateInfo modulePortConfigOfModule, NodeMigrateInfo modulePortConfigOfChannel, NodeMigrateInfo mountingParameters)
        {
            this.configOfModule = configOfModule;
            this.configOfChannel = configOfChannel;
            this.modulePortConfigOfModule = modulePortConfigOfModule;
            this.modulePortConfigOfChannel = modulePortConfigOfChannel;
            this.mountingParameters = mountingParameters;
        }

        public NodeMigrateInfo ConfigOfModule
        {
            get
            {
                return this.configOfModule;
            }
        }

        public NodeMigrateInfo ConfigOfChannel
        {
            get
            {
                return this.configOfChannel;
            }
        }

        public NodeMigrateInfo ModulePortConfigOfModule
        {
            get
            {
                return this.modulePortConfigOfModule;
            }
        }

        public NodeMigrateInfo ModulePortConfigOfChannel
        {
            // Silences only CA1811 and only on this getter; removing the define at the top of the
            // file drops the attribute from the build.
            [SuppressMessage ("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification= "The code fragment belongs to a collection of patterns which help to create various modul plugins.")]
            get
            {
                return this.modulePortConfigOfChannel;
            }
        }

        public NodeMigrateInfo MountingParameters
        {
            get
            {
                return this.mountingParameters;
            }
        }
    }
}
