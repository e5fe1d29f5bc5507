namespace torneTec.HostCoreServer.DataStoring
{
    using System;
    using System.IO;
    using System.IO.Compression;

    /// <summary>
    /// A package kept as a zip file; the items are its entries. A transaction gathers the written
    /// items in a staging folder, and the commit merges them into the archive.
    /// </summary>
    internal class ArchivePackage : DirectoryPackage
    {
        private readonly string stagingName = Guid.NewGuid().ToString("N");

        internal ArchivePackage(string name, string path, PackageIntegrity integrity, StoragePackage parent)
            : base(name, path, integrity, parent)
        {
        }

        public override PackageType Type
        {
            get { return PackageType.Archive; }
        }

        internal override string GetItemFolder(StorageTransaction transaction)
        {
            return Path.Combine(DataStorageManager.GetTempFolder(transaction), this.stagingName);
        }

        internal override Stream OpenCommitted(string itemName)
        {
            using (ZipArchive archive = ZipFile.OpenRead(this.FullPath))
            {
                ZipArchiveEntry entry = archive.GetEntry(itemName);
                if (entry == null)
                {
                    throw new FileNotFoundException("The item '" + itemName + "' is not in the package.", itemName);
                }

                var stream = new MemoryStream();
                using (Stream entryStream = entry.Open())
                {
                    entryStream.CopyTo(stream);
                }

                stream.Position = 0;
                return stream;
            }
        }

        /// <summary>
        /// An archive that is written to must still open as a zip file; opening a corrupt one
        /// throws, which fails the check.
        /// </summary>
        internal override bool PreCommitCheck(StorageTransaction transaction)
        {
            if (this.Modified(transaction) && File.Exists(this.FullPath))
            {
                using (ZipFile.OpenRead(this.FullPath))
                {
                }
            }

            return base.PreCommitCheck(transaction);
        }

        /// <summary>
        /// The written items replace their entries, the other entries stay. An unchanged package is
        /// dropped when asked to.
        /// </summary>
        internal override void CommitPackage(StorageTransaction transaction, bool dropIfUnchanged)
        {
            if (!this.Modified(transaction))
            {
                if (dropIfUnchanged && File.Exists(this.FullPath))
                {
                    File.Delete(this.FullPath);
                }

                return;
            }

            var zipHelper = new ZipHelper();
            string staging = this.GetItemFolder(transaction);
            string content = staging + ".content";
            Directory.CreateDirectory(content);
            if (File.Exists(this.FullPath))
            {
                zipHelper.Unzip(this.FullPath, content);
            }

            foreach (string file in Directory.GetFiles(staging, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(content, file.Substring(staging.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }

            zipHelper.ZipDirectory(this.FullPath, content, true);
        }
    }
}
