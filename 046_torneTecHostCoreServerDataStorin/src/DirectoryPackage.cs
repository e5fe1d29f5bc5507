namespace torneTec.HostCoreServer.DataStoring
{
    using System.IO;

    /// <summary>
    /// A package kept as a folder. Its path is relative to the folder of its parent package; the
    /// items are the files in it.
    /// </summary>
    internal class DirectoryPackage : StoragePackage
    {
        internal DirectoryPackage(string name, string path, PackageIntegrity integrity, StoragePackage parent)
            : base(name, path, integrity, parent)
        {
        }

        public override PackageType Type
        {
            get { return PackageType.Folder; }
        }

        internal string FullPath
        {
            get
            {
                DirectoryPackage parentPackage = this.parent as DirectoryPackage;
                return parentPackage == null ? this.path : Path.Combine(parentPackage.FullPath, this.path);
            }
        }

        /// <summary>
        /// An item asked for during a transaction joins it at once, like a sub-package registered
        /// during a transaction.
        /// </summary>
        public override IStorageItem GetStorageItem(string name)
        {
            lock (this.mutex)
            {
                StorageItem item;
                if (!this.items.TryGetValue(name, out item))
                {
                    item = new StorageItem(name, this);
                    this.items.Add(name, item);

                    foreach (StorageTransaction transaction in this.transactions)
                    {
                        item.StartTransaction(transaction);
                    }
                }

                return item;
            }
        }

        /// <summary>
        /// The folder the items of this package are committed to.
        /// </summary>
        internal virtual string GetItemFolder(StorageTransaction transaction)
        {
            return this.FullPath;
        }

        internal virtual Stream OpenCommitted(string itemName)
        {
            return new FileStream(Path.Combine(this.FullPath, itemName), FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        internal override void CommitPackage(StorageTransaction transaction, bool dropIfUnchanged)
        {
            // The items have been written to the folder by their own commit.
        }
    }
}
