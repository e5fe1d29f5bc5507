using System;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Struct to identify a node used for the migration and contains
    /// it version number and a derived migration identifier.
    /// </summary>
    internal struct NodeMigrateInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="versionNumber">The version number.</param>
        /// <param name="migrateID">The derived migration identifier.</param>
        public NodeMigrateInfo(int versionNumber, string migrateID)
        {
            // As a struct, a default instance has Version 0 and a null MigrateID, so callers
            // cannot tell an unset entry from one built with those values.
            this.versionNumber = versionNumber;
            this.migrateID = migrateID;
        }

        /// <summary>
        /// Gets the version number.
        /// </summary>
        public int Version
        {
            get { return versionNumber; }
        }

        /// <summary>
        /// Gets the migration identifier.
        /// </summary>
        public string MigrateID
        {
            get { return migrateID; }
        }

        #region private members

        private int versionNumber;
        private string migrateID;

        #endregion private members
    }
}
