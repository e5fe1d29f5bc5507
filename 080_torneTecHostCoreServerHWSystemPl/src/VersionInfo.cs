namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Holds a version type and its version number.
    /// </summary>
    internal class VersionInfo
    {
        /// <summary>
        /// Constructor.
        /// <param name="versionType">The version type to set.</param>
        /// <param name="versionNumber">The version to set.</param>
        /// </summary>
        public VersionInfo(string versionType, string versionNumber)
        {
            // Both values are stored as given. Nothing checks the type name or the version format.
            this.versionType = versionType;
            this.versionNumber = versionNumber;
        }

        /// <summary>
        /// Gets the version type.
        /// </summary>
        public string VersionType
        {
            get { return versionType; }
        }

        /// <summary>
        /// Gets the versionNumber.
        /// </summary>
        public string VersionNumber
        {
            get { return versionNumber; }
        }

        #region private members

        private string versionType;
        private string versionNumber;

        #endregion private members
    }
}
