namespace torneTec.HostCoreServer.DataStoring
{
    /// <summary>
    /// Decides whether item writes take effect one by one or are committed together.
    /// </summary>
    public enum PackageIntegrity
    {
        /// All of items are directly added to a package
        Incremental,

        /// The package uses integrity, that is all items are written as transactions, and the package is committed all at once
        Transactional,

        /// The names the storage manager uses for Incremental and Transactional
        None = Incremental,
        GlobalTransaction = Transactional
    }
}
