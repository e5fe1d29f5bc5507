using System;

using torneTec.Common.Migration.RTPlatform;
using torneTec.HostCoreServer.SystemConfiguration.Messages;
using torneTec.HostCoreServer.SystemConfiguration.Migration;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer
{
    /// <summary>
    /// General purpose SysConfigMigrator.
    /// </summary>
    class SysConfigMigrator : Migrator<ICoreSerializeNode>
    {
        /// <summary>
        /// Returns the migration id for the given model-element.
        /// </summary>
        /// <param name="item">The model element.</param>
        /// <returns>The migration id.</returns>
        protected override string GetItemMigrateId(ICoreSerializeNode item)
        {
            // Every node gets the same id, so the SysConfigMigrationProvider for
            // SystemConfiguration is picked no matter what the node holds.
            return "SystemConfiguration";
        }

        /// <summary>
        /// Returns the version of the given model-element.
        /// </summary>
        /// <param name="item">The model element.</param>
        /// <returns>The model element version.</returns>
        protected override int GetItemVersion(ICoreSerializeNode item)
        {
            // The node's stored Version is the value that decides which migration step runs, for
            // example 1 to 2.
            return item.Version;
        }
    }
}
