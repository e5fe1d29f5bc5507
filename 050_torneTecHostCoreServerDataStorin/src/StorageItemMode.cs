namespace torneTec.HostCoreServer.DataStoring
{
    /// <summary>
    /// Read also serves for read/write access; Write always discards any existing data first.
    /// </summary>
    public enum StorageItemMode
    {
        /// <summary>
        /// Read and read/write mode
        /// </summary>
        Read,

        /// <summary>
        /// Write a new item in overwrite or create mode, discard any previous exiting data
        /// </summary>
        Write,

        /// <summary>
        /// The name the applications use for Write
        /// </summary>
        Create = Write
    }
}
