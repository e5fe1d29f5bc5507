/*
 * Holds the transaction and the package it currently points at. That package starts as the
 * transaction's root and is moved by StorageTransaction.SetTokenContext after it checks that the
 * new package lies within that root.
 */
namespace torneTec.HostCoreServer.DataStoring
{
    internal class TransactionToken : ITransactionToken
    {
        private readonly StorageTransaction transaction;

        private StoragePackage tokenPosition;

        internal TransactionToken(StorageTransaction transaction, StoragePackage tokenPosition)
        {
            this.transaction = transaction;
            this.tokenPosition = tokenPosition;
        }

        internal void SetTokenPosition(StoragePackage tokenPosition)
        {
            this.tokenPosition = tokenPosition;
        }

        public IStoragePart Context
        {
            get { return this.tokenPosition; }
        }

        internal StorageTransaction Transaction
        {
            get { return this.transaction; }
        }
    }
}
