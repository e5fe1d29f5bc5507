/*
 * Represents one file of a DirectoryPackage with per-transaction copy-on-write. A write under a
 * transaction token goes to a GUID-named file in that transaction's temp folder, and reads under
 * the same token return that file. Reads without such a token return the committed file of the
 * package. The package enlists the item in running transactions through StartTransaction. The
 * commit path calls PreCommitCheck, then CommitTransaction to copy the temp file into the item
 * folder, while AbortTransaction deletes the temp file, and ReleaseTransaction finally forgets the
 * transaction. The written map also serves as the lock for the transactions list.
 */
namespace torneTec.HostCoreServer.DataStoring
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// A file of a package. Writes go to a temporary file of the transaction that makes them and
    /// reach the package only when that transaction commits; reads under the same transaction see
    /// them before.
    /// </summary>
    internal class StorageItem : IStorageItem
    {
        private readonly string name;

        private readonly DirectoryPackage package;

        /// <summary>
        /// Transactions this item is enlisted in; a token whose transaction is not listed here
        /// cannot write and reads the committed file.
        /// </summary>
        private readonly List<StorageTransaction> transactions = new List<StorageTransaction>();

        /// <summary>The temporary file per transaction that has written this item.</summary>
        private readonly Dictionary<StorageTransaction, string> written = new Dictionary<StorageTransaction, string>();

        internal StorageItem(string name, DirectoryPackage package)
        {
            this.name = name;
            this.package = package;
        }

        public string Name
        {
            get { return this.name; }
        }

        public Stream Open(StorageItemMode storageMode)
        {
            return this.Open(storageMode, null);
        }

        public Stream Open(StorageItemMode storageMode, ITransactionToken token)
        {
            if (storageMode == StorageItemMode.Write)
            {
                // FileMode.Create truncates, so a second write under the same transaction replaces
                // the first instead of appending to it.
                return new FileStream(this.GetWriteFile(token), FileMode.Create, FileAccess.Write);
            }

            string file = this.GetWrittenFile(token);
            // Without a valid token, or before this transaction wrote the item, the committed file
            // of the package is opened.
            return file != null ? File.OpenRead(file) : this.package.OpenCommitted(this.name);
        }

        public void CopyFromFile(string sourceFile, ITransactionToken token)
        {
            File.Copy(sourceFile, this.GetWriteFile(token), true);
        }

        public void CopyToFile(string destinationFile)
        {
            // Creates the destination folder first, so a path into a folder that does not exist
            // yet still works.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(destinationFile)));
            // Reads with no token, so the copy always holds the committed content and never the
            // uncommitted writes of a transaction.
            using (Stream source = this.Open(StorageItemMode.Read, null))
            using (Stream destination = new FileStream(destinationFile, FileMode.Create))
            {
                source.CopyTo(destination);
            }
        }

        public string CopyToFile()
        {
            // Only the last segment of the item name is kept, inside a new GUID folder, so copies
            // of same-named items never overwrite each other.
            string file = Path.Combine(Path.GetTempPath(), "DataStorageManager", Guid.NewGuid().ToString("N"), Path.GetFileName(this.name));
            this.CopyToFile(file);
            return file;
        }

        internal void StartTransaction(StorageTransaction transaction)
        {
            lock (this.written)
            {
                this.transactions.Add(transaction);
            }
        }

        internal void ReleaseTransaction(StorageTransaction transaction)
        {
            lock (this.written)
            {
                this.transactions.Remove(transaction);
                // Only the map entry goes; the temp file itself is not deleted here.
                this.written.Remove(transaction);
            }
        }

        internal bool Modified(StorageTransaction transaction)
        {
            lock (this.written)
            {
                return this.written.ContainsKey(transaction);
            }
        }

        /// <summary>
        /// The written data must still be there and the committed file must not be read-only.
        /// </summary>
        internal bool PreCommitCheck(StorageTransaction transaction)
        {
            string file = this.GetWrittenFile(transaction);
            if (file == null)
            {
                // An item the transaction never wrote has nothing to commit and passes.
                return true;
            }

            if (!File.Exists(file))
            {
                return false;
            }

            string target = Path.Combine(this.package.GetItemFolder(transaction), this.name);
            if (File.Exists(target) && (File.GetAttributes(target) & FileAttributes.ReadOnly) != 0)
            {
                // A read-only target would make the overwriting File.Copy in CommitTransaction
                // throw, so the check reports it as an access-denied message and fails first.
                DataStorageManager.SubmitMessage(new Messages.AccessDeniedMsg(target));
                return false;
            }

            return true;
        }

        internal void CommitTransaction(StorageTransaction transaction, bool dropIfUnchanged)
        {
            string target = Path.Combine(this.package.GetItemFolder(transaction), this.name);
            string file = this.GetWrittenFile(transaction);
            if (file != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // Overwrites the committed file; the written entry stays until ReleaseTransaction.
                File.Copy(file, target, true);
            }
            else if (dropIfUnchanged && File.Exists(target))
            {
                // With dropIfUnchanged, an item this transaction did not write is removed from the
                // target folder; for example, an unwritten item whose file exists is deleted at
                // commit.
                File.Delete(target);
            }
        }

        internal void AbortTransaction(StorageTransaction transaction)
        {
            // The file name is read before the entry is removed, so the temp file can still be
            // deleted afterwards.
            string file = this.GetWrittenFile(transaction);
            lock (this.written)
            {
                this.written.Remove(transaction);
            }

            if (file != null && File.Exists(file))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Only a token of a transaction that is running on this item's package allows writing.
        /// </summary>
        private string GetWriteFile(ITransactionToken token)
        {
            StorageTransaction transaction = this.GetTransaction(token);
            if (transaction == null)
            {
                throw new DataStorageException("The storage item '" + this.name + "' can only be written within a transaction of its package.");
            }

            lock (this.written)
            {
                string file;
                if (!this.written.TryGetValue(transaction, out file))
                {
                    // Nested locking: written is held while GetTempFolder takes the tempFolders
                    // lock.
                    file = Path.Combine(DataStorageManager.GetTempFolder(transaction), Guid.NewGuid().ToString("N"));
                    this.written.Add(transaction, file);
                }

                return file;
            }
        }

        private string GetWrittenFile(ITransactionToken token)
        {
            StorageTransaction transaction = this.GetTransaction(token);
            return transaction == null ? null : this.GetWrittenFile(transaction);
        }

        private string GetWrittenFile(StorageTransaction transaction)
        {
            lock (this.written)
            {
                string file;
                this.written.TryGetValue(transaction, out file);
                return file;
            }
        }

        private StorageTransaction GetTransaction(ITransactionToken token)
        {
            TransactionToken transactionToken = token as TransactionToken;
            lock (this.written)
            {
                // A token of another type, a null token, or a transaction not enlisted here all
                // yield null.
                return transactionToken != null && this.transactions.Contains(transactionToken.Transaction) ? transactionToken.Transaction : null;
            }
        }
    }
}
