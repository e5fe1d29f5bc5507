using System;

using torneTec.Common.Migration.RTPlatform;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.Serialization;
using torneTec.HostCoreServer.Versioning;
using torneTec.HostCoreServer.CoreMessages;

namespace torneTec.HostCoreServer
{
    /// <summary>
    /// This is the base migration class for the SystemConfiguration root-node.
    /// </summary>
    [MigrationProvider("SystemConfiguration", 1, 2)]
    public class SysConfigMigrationProvider : MigrationProviderBase<ICoreSerializeNode>
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="migrator">The migrator to apply.</param>
        public SysConfigMigrationProvider(Migrator<ICoreSerializeNode> migrator)
            : base(migrator)
        {
        }

        /// <summary>
        /// Migrates the system configuration root-node from version 1 to 2.
        /// </summary>
        /// <param name="oldSystemConfigNode">The given system configuration node.</param>
        /// <returns>The migrated system configuration node.</returns>
        public override ICoreSerializeNode MigrateItem(ICoreSerializeNode oldSystemConfigNode)
        {
            // Every migrated node is marked type PSSC, so ConfigurationCompare matches it as PSSC
            // and not as BDH.
            ICoreSerializeNode newSystemConfigNode = new CoreSerializeNodeClass("SystemConfiguration");
            newSystemConfigNode.Version = 2;
            newSystemConfigNode.Attributes.Create("type").Value = "PSSC";

            // Migrate model/library: a PSSC configuration holds only the hardware topology, whose
            // component keeps nothing in the configuration, so the old model and library content
            // is not carried over.
            newSystemConfigNode.Nodes.Create("Components");

            // Sets dummys for device management
            {
                // Empty Ports and Links nodes are created so the version 2 layout is complete even
                // though version 1 has no device data.
                ICoreSerializeNode configurationNode = newSystemConfigNode.Nodes.Create("Configuration");

                configurationNode.Nodes.Create("Ports");
                configurationNode.Nodes.Create("Links");
            }

            {
                ICoreSerializeNode blockCollectionsNode = newSystemConfigNode.Nodes.Create("BlockCollections");
                // The block collection of the hardware topology, the one component of PSSC.
                ICoreSerializeNode blockCollection = blockCollectionsNode.Nodes.Create(ComponentType.HardwareTopology.ToString());
                blockCollection.Attributes.Create("componentType").Value = ComponentType.HardwareTopology.ToString();
            }

            newSystemConfigNode.Nodes.Create("WorkingViews");

            return newSystemConfigNode;
        }   
    }
}
