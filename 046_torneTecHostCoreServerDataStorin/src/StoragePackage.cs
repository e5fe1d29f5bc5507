/*
 * Models a tree of storage packages, each holding named sub-packages and items, and drives one
 * transaction through that tree. BeginTransaction creates a StorageTransaction with this package
 * as its root. StartTransaction then enrolls the package and, recursively, every sub-package and
 * item beneath it. Commit runs PreCommitCheck and then CommitTransaction over the subtree.
 * ReleaseTransaction removes the transaction from every enrolled element whether the commit
 * succeeded or failed. Failures are reported as DataStorageManager messages and a false result
 * rather than thrown to the caller.
 */
namespace torneTec.HostCoreServer.DataStoring
{
    using System;
    using System.Collections.Generic;

    internal abstract class StoragePackage : IStoragePart
    {
        /// <summary>
        /// Child packages keyed by name; RegisterSubPart rejects a name that is already present.
        /// </summary>
        protected readonly Dictionary<string, StoragePackage> subPackages = new Dictionary<string, StoragePackage>();

        protected readonly Dictionary<string, StorageItem> items = new Dictionary<string, StorageItem>();

        /// <summary>
        /// Transactions this package is currently enrolled in: StartTransaction adds and
        /// ReleaseTransaction removes. A non-empty list blocks UpdateStoragePath and
        /// BeginTransaction, so a package enrolled through an ancestor's transaction cannot begin
        /// one of its own.
        /// </summary>
        protected readonly List<IStorageTransaction> transactions = new List<IStorageTransaction>();

        protected object mutex = new object();

        protected readonly string name;
        protected readonly PackageIntegrity integrity;

        /// <summary>
        /// Null for a root package; StorageTransaction.SetTokenContext walks this chain upward to
        /// check that a context lies inside its root.
        /// </summary>
        protected readonly StoragePackage parent;

        protected string path;

        internal StoragePackage(string name, string path, PackageIntegrity integrity, StoragePackage parent)
        {
            this.name = name;
            this.path = path;
            this.parent = parent;
            this.integrity = integrity;
        }

        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Throws while any transaction is enrolled, so the path stays fixed for the whole lifetime
        /// of a transaction.
        /// </summary>
        public void UpdateStoragePath(string newPath)
        {
            lock (this.mutex)
            {
                if (this.transactions.Count > 0)
                {
                    throw new InvalidOperationException("The storage path cannot be updated during a transaction.");
                }

                this.path = newPath;
            }
        }

        public abstract PackageType Type { get; }

        /// <summary>
        /// Creates a directory or archive child and enrolls it in every transaction this package is
        /// already part of, so a package added mid-transaction is committed or aborted with its
        /// siblings. A duplicate name throws DataStorageException before anything is created.
        /// </summary>
        public virtual IStoragePart RegisterSubPart(string name, string path, PackageType type, PackageIntegrity integrity)
        {
            lock (this.mutex)
            {
                if (this.subPackages.ContainsKey(name))
                {
                    throw new DataStorageException("A storage package or configuration unit with the same name already exists.");
                }

                StoragePackage newPackage;
                switch (type)
                {
                    case PackageType.Directory:
                        newPackage = new DirectoryPackage(name, path, integrity, this);
                        break;

                    case PackageType.Archive:
                        newPackage = new ArchivePackage(name, path, integrity, this);
                        break;

                    default:
                        newPackage = null;
                        break;
                }

                this.subPackages.Add(name, newPackage);

                foreach (StorageTransaction transaction in this.transactions)
                {
                    newPackage.StartTransaction(transaction);
                }

                return newPackage;
            }
        }

        /// <summary>
        /// Falls back to this package itself when no child has the given name; for example, asking
        /// for "x" on a package without an "x" child returns the same package.
        /// </summary>
        public IStoragePart GetSubStoragePart(string name)
        {
            lock (this.mutex)
            {
                StoragePackage subPackage;

                if (!this.subPackages.TryGetValue(name, out subPackage))
                {
                    subPackage = this;
                }

                return subPackage;
            }
        }

        /// <summary>
        /// Allows one transaction per package, and the check also fails when an ancestor's
        /// transaction has already enrolled this package.
        /// </summary>
        public virtual IStorageTransaction BeginTransaction()
        {
            lock (this.mutex)
            {
                if (this.transactions.Count > 0)
                {
                    throw new DataStorageException("Multiple transactions at a time are not supported.");
                }

                var transaction = new StorageTransaction(this);
                this.StartTransaction(transaction);

                return transaction;
            }
        }

        public virtual IStoragePart GetSubStoragePart(string name, bool compressed)
        {
            throw new NotImplementedException("Method will be removed.");
        }

        public virtual bool Compressed
        {
            get
            {
                throw new NotImplementedException("Property will be removed.");
            }
        }

        public abstract IStorageItem GetStorageItem(string name);

        /// <summary>
        /// Only GlobalTransaction integrity starts the tree with dropIfUnchanged set. An exception
        /// in PreCommitCheck counts as a failed check and yields CannotCommitMsg, and an exception
        /// in CommitTransaction yields CommitErrorMsg. Both return false instead of propagating,
        /// and the transaction is released on every path.
        /// </summary>
        internal bool Commit(StorageTransaction transaction)
        {
            bool dropIfUnchanged = false;

            // on global progress the package is dropped if unchanged
            if (integrity == PackageIntegrity.GlobalTransaction)
            {
                dropIfUnchanged = true;
            }

            bool hasCommitted;

            try
            {
                hasCommitted = this.PreCommitCheck(transaction);
            }
            catch (Exception)
            {
                hasCommitted = false;
            }

            if (!hasCommitted)
            {
                DataStorageManager.SubmitMessage(new Messages.CannotCommitMsg());
                this.ReleaseTransaction(transaction);
                return false;
            }

            // actual commit takes place here, all files are already saved to the temporary transaction folder
            try
            {
                this.CommitTransaction(transaction, dropIfUnchanged);
            }
            catch (Exception)
            {
                DataStorageManager.SubmitMessage(new Messages.CommitErrorMsg());
                this.ReleaseTransaction(transaction);
                return false;
            }

            this.ReleaseTransaction(transaction);
            return true;
        }

        internal void Abort(StorageTransaction transaction)
        {
            this.AbortTransaction(transaction);
            this.ReleaseTransaction(transaction);
        }

        /// <summary>
        /// Enrolls this package first, then depth first every sub-package and item beneath it.
        /// </summary>
        internal void StartTransaction(StorageTransaction transaction)
        {
            this.transactions.Add(transaction);

            foreach (StoragePackage pkg in this.subPackages.Values)
            {
                pkg.StartTransaction(transaction);
            }

            foreach (StorageItem item in this.items.Values)
            {
                item.StartTransaction(transaction);
            }
        }

        /// <summary>
        /// Mirrors StartTransaction: children are released first, then the transaction leaves this
        /// package's list, which lifts the UpdateStoragePath and BeginTransaction blocks.
        /// </summary>
        internal void ReleaseTransaction(StorageTransaction transaction)
        {
            foreach (StoragePackage pkg in this.subPackages.Values)
            {
                pkg.ReleaseTransaction(transaction);
            }

            foreach (StorageItem item in this.items.Values)
            {
                item.ReleaseTransaction(transaction);
            }

            this.transactions.Remove(transaction);
        }

        /// <summary>
        /// Stops at the first sub-package or item that fails, so later elements are not checked.
        /// </summary>
        internal virtual bool PreCommitCheck(StorageTransaction transaction)
        {
            foreach (StoragePackage pkg in this.subPackages.Values)
            {
                if (!pkg.PreCommitCheck(transaction))
                {
                    return false;
                }
            }

            foreach (StorageItem item in this.items.Values)
            {
                if (!item.PreCommitCheck(transaction))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// With integrity None, sub-elements are committed only if something below changed or the
        /// caller asked to drop unchanged ones. For example, dropIfUnchanged false with Modified
        /// false skips CommitSubElements, dropIfUnchanged true with Modified false passes true, and
        /// Modified true passes false. GlobalTransaction always passes true. CommitPackage then
        /// receives the caller's original flag, not the adjusted one.
        /// </summary>
        internal virtual void CommitTransaction(StorageTransaction transaction, bool dropIfUnchanged)
        {
            switch (this.integrity)
            {
                case PackageIntegrity.None:
                    {
                        bool modified = this.Modified(transaction);
                        if (modified || dropIfUnchanged)
                        {
                            this.CommitSubElements(transaction, dropIfUnchanged && !modified);
                        }

                        break;
                    }

                case PackageIntegrity.GlobalTransaction:
                    this.CommitSubElements(transaction, true);
                    break;
            }

            // packages are always moved to the destination directory
            this.CommitPackage(transaction, dropIfUnchanged);
        }

        /// <summary>
        /// Only aborts children and items; removal of the transaction is left to
        /// ReleaseTransaction, which Abort calls afterwards.
        /// </summary>
        internal virtual void AbortTransaction(StorageTransaction transaction)
        {
            foreach (StoragePackage pkg in this.subPackages.Values)
            {
                pkg.AbortTransaction(transaction);
            }

            foreach (StorageItem item in this.items.Values)
            {
                item.AbortTransaction(transaction);
            }
        }

        /// <summary>
        /// Implemented per package type and called last by CommitTransaction, after any
        /// sub-elements.
        /// </summary>
        internal abstract void CommitPackage(StorageTransaction transaction, bool dropIfUnchanged);

        protected void CommitSubElements(StorageTransaction transaction, bool dropIfUnchanged)
        {
            foreach (StoragePackage pkg in this.subPackages.Values)
            {
                pkg.CommitTransaction(transaction, dropIfUnchanged);
            }

            foreach (StorageItem item in this.items.Values)
            {
                item.CommitTransaction(transaction, dropIfUnchanged);
            }
        }

        internal StoragePackage Parent
        {
            get
            {
                return this.parent;
            }
        }

        internal PackageIntegrity Integrity
        {
            get
            {
                return this.integrity;
            }
        }

        /// <summary>
        /// Returns true as soon as any sub-package (recursively) or item reports a change for this
        /// transaction; a package with no children and no items counts as unmodified.
        /// </summary>
        internal bool Modified(StorageTransaction transaction)
        {
            foreach (StoragePackage pkg in this.subPackages.Values)
            {
                if (pkg.Modified(transaction))
                {
                    return true;
                }
            }

            foreach (StorageItem item in this.items.Values)
            {
                if (item.Modified(transaction))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
