using System;

namespace torneTec.HostCoreServer.DataStoring
{
    /// <summary>
    /// Dispose it when finished; Commit applies all writes made under it together, while Abort
    /// discards them.
    /// </summary>
    public interface IStorageTransaction : IDisposable
    {
        /// <summary>
        /// Commit all file writing operations done under the transaction
        /// </summary>
        bool Commit();

        /// <summary>
        /// Abort the current transaction and all its components
        /// </summary>
        void Abort();

        /// <summary>
        /// Accesses to the connection parameters of the transaction, which is assigned to the upper <see cref="IStoragePart">StoragePart</see>
        /// </summary>
        ITransactionToken TransactionToken { get; }

        /// <summary>
        /// This function must be used in case the transaction was created directly on a connected subpart instead on the normal storage part.
        /// </summary>
        /// <param name="storagePackage">The context that will be appended to the transaction token.</param>
        void SetTokenContext(IStoragePart storagePackage);
    }
}
