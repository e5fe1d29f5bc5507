/*
 * Holds migration data for a plug-in. NodeMigrateInfo pairs a version number with a migrate ID,
 * and PluginMigrateTable keeps five such pairs, one per configuration area, fixed at construction
 * and exposed only through getters.
 */
using System;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// A default instance has version 0 and a null migrate ID.
    /// </summary>
    internal struct NodeMigrateInfo
    {
        int versionNumber;
        string migrateID;

        public NodeMigrateInfo(int versionNumber, string migrateID)
        {
            this.versionNumber = versionNumber;
            this.migrateID = migrateID;
        }

        public int Version { get { return this.versionNumber; } }
        public string MigrateID { get { return this.migrateID; } }
    }

    internal class PluginMigrateTable
    {
        private NodeMigrateInfo configOfModule;
        private NodeMigrateInfo configOfChannel;
        private NodeMigrateInfo modulePortConfigOfModule;
        private NodeMigrateInfo modulePortConfigOfChannel;
        private NodeMigrateInfo mountingParameters;

        /// <summary>
        /// Arguments are stored as given; since NodeMigrateInfo is a struct, each field holds its
        /// own copy, and no member changes it afterward.
        /// </summary>
        public PluginMigrateTable(NodeMigrateInfo configOfModule, NodeMigrateInfo configOfChannel, NodeMigrateInfo modulePortConfigOfModule, NodeMigrateInfo modulePortConfigOfChannel, NodeMigrateInfo mountingParameters)
        {
            this.configOfModule = configOfModule;
            this.configOfChannel = configOfChannel;
            this.modulePortConfigOfModule = modulePortConfigOfModule;
            this.modulePortConfigOfChannel = modulePortConfigOfChannel;
            this.mountingParameters = mountingParameters;
        }

        public NodeMigrateInfo ConfigOfModule { get { return this.configOfModule; } }
        public NodeMigrateInfo ConfigOfChannel { get { return this.configOfChannel; } }
        public NodeMigrateInfo ModulePortConfigOfModule { get { return this.modulePortConfigOfModule; } }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "The code fragment belongs to a collection of patterns which help to create various modul plugins.")]
        public NodeMigrateInfo ModulePortConfigOfChannel { get { return this.modulePortConfigOfChannel; } }
        public NodeMigrateInfo MountingParameters { get { return this.mountingParameters; } }
    }
}
