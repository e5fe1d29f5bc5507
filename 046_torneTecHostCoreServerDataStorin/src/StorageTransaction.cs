/*
 * Wraps one transaction rooted at the package that began it, forwarding Commit and Abort to that
 * root and then removing the transaction's temporary folder through DataStorageManager. The closed
 * flag lets Commit run once and lets Dispose abort only a transaction that was neither committed
 * nor aborted.
 */
namespace torneTec.HostCoreServer.DataStoring
{
    using System;

    internal class StorageTransaction : IStorageTransaction, IDisposable
    {
        private readonly TransactionToken token;

        private readonly StoragePackage rootPackage;

        private bool closed;

        internal StorageTransaction(StoragePackage rootPackage)
        {
            this.rootPackage = rootPackage;
            this.token = new TransactionToken(this, rootPackage);
        }

        public void Abort()
        {
            this.rootPackage.Abort(this);
            this.closed = true;
            DataStorageManager.RemoveTempFolder(this);
        }

        public bool Commit()
        {
            if (this.closed)
            {
                throw new InvalidOperationException("Transaction has already been commited or aborted.");
            }

            // closed is set even when the commit fails, so a failed transaction cannot be
            // committed again and Dispose does nothing more.
            bool success = this.rootPackage.Commit(this);
            this.closed = true;

            // A failed folder removal only produces a warning message, and the commit result is
            // still returned.
            try
            {
                DataStorageManager.RemoveTempFolder(this);
            }
            catch (Exception)
            {
                DataStorageManager.SubmitMessage(new Messages.ClearTempFailedMsg());
            }

            return success;
        }

        public void SetTokenContext(IStoragePart context)
        {
            StoragePackage contextPackage = context as StoragePackage;
            StoragePackage currentParent = contextPackage;

            // Walks up from the context through Parent links and accepts it if it is the root or
            // lies beneath it. A part that is not a StoragePackage casts to null and falls
            // straight through to the exception.
            while (currentParent != null)
            {
                if ((object)currentParent == (object)this.rootPackage)
                {
                    this.token.SetTokenPosition(contextPackage);
                    return;
                }

                currentParent = currentParent.Parent;
            }

            throw new DataStorageException("The given 'context' is either invalid or not within the scope of this transaction.");
        }

        public ITransactionToken TransactionToken
        {
            get { return this.token; }
        }

        public void Dispose()
        {
            if (!this.closed)
            {
                this.closed = true;
                this.rootPackage.Abort(this);
                DataStorageManager.RemoveTempFolder(this);
            }
        }
    }
}
