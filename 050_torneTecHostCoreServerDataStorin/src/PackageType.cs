namespace torneTec.HostCoreServer.DataStoring
{
    /// <summary>
    /// Decides whether a package is kept on disk as a folder or as an archive.
    /// </summary>
    public enum PackageType
    {
        /// Use folder as package type
        Folder,
        /// Use archive as package type
        Archive,
        /// The name the storage manager uses for Folder
        Directory = Folder
    }
}
