/*
 * Holds a plugin's migration data as read-only values. NodeMigrateInfo pairs a version number with
 * a migrate ID, and PluginMigrateTable groups five such pairs, all set once through its
 * constructor. Defining CODE_ANALYSIS keeps the SuppressMessage attribute below in the build,
 * because that attribute is only emitted when the symbol is defined.
 */
#define CODE_ANALYSIS

using System.Diagnostics.CodeAnalysis;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// A default instance has Version 0 and a null MigrateID.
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

        public int Version
        {
            get { return versionNumber; }
        }

        public string MigrateID
        {
            get { return migrateID; }
        }
    }

    /// <summary>
    /// NodeMigrateInfo is a struct, so each getter returns a copy, and the stored pairs cannot be
    /// changed through this class after construction.
    /// </summary>
    internal class PluginMigrateTable
    {
        NodeMigrateInfo configOfModule;
        NodeMigrateInfo configOfChannel;
        NodeMigrateInfo modulePortConfigOfModule;
        NodeMigrateInfo modulePortConfigOfChannel;
        NodeMigrateInfo mountingParameters;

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
            get { return configOfModule; }
        }

        public NodeMigrateInfo ConfigOfChannel
        {
            get { return configOfChannel; }
        }

        public NodeMigrateInfo ModulePortConfigOfModule
        {
            get { return modulePortConfigOfModule; }
        }

        public NodeMigrateInfo ModulePortConfigOfChannel
        {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "The code fragment belongs to a collection of patterns which help to create various modul plugins.")]
            get { return modulePortConfigOfChannel; }
        }

        public NodeMigrateInfo MountingParameters
        {
            get { return mountingParameters; }
        }
    }
}
