namespace torneTec.HostCoreServer.DataStoring
{
    /// <summary>
    /// Passed to Open and CopyFromFile so that writes are tied to one transaction and nested use
    /// can be detected.
    /// </summary>
    public interface ITransactionToken
    {
        /// <summary>
        /// Accesses to the connection parameters of the transaction, which is assigned to the upper <see cref="IStoragePart">StoragePart</see>
        /// </summary>
        IStoragePart Context { get; }
    }
}
