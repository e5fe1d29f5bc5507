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

            // Migrate model/library
            {
                ICoreSerializeNode componentsNode = newSystemConfigNode.Nodes.Create("Components");

                ICoreSerializeNode componentNode = new CoreSerializeNodeClass("Component");

                componentNode.Attributes.Create("type").Value = ComponentType.Library.ToString();
                componentsNode.Nodes.Add(componentNode);

                // Only the second child of the old node is carried over; its children become the
                // library component's content and any other old children are dropped.
                foreach (ICoreSerializeNode node in oldSystemConfigNode.Nodes.Item(1).Nodes)
                {
                    componentNode.Nodes.Add(node);
                }
            }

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
                // The block collection name and its componentType attribute must both equal the
                // Library component name.
                ICoreSerializeNode blockCollection = blockCollectionsNode.Nodes.Create(ComponentType.Library.ToString());
                blockCollection.Attributes.Create("componentType").Value = ComponentType.Library.ToString();
            }

            newSystemConfigNode.Nodes.Create("WorkingViews");

            return newSystemConfigNode;
        }   
    }
}
