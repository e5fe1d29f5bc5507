/*
 * Maps each application id to its ApplicationStorage under a lock and hands out folder-based
 * storage parts. Its static members give every transaction its own scratch folder under the system
 * temp path and pass storage messages to one shared message wrapper. StorageItem calls
 * GetTempFolder when a transaction first writes an item, and RemoveTempFolder later deletes that
 * folder with everything in it. Because the temp-folder map and the wrapper are static, all
 * manager instances of the process share them.
 */
namespace torneTec.HostCoreServer.DataStoring
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using torneTec.Common.MessageHandler;
    using torneTec.Common.MessageHandler.MessageWrapper;

    /// <summary>
    /// Keeps one application storage per application id. It also owns the temporary folders where
    /// the transactions keep their writes until commit, and submits the storage messages.
    /// </summary>
    internal class DataStorageManager : IDataStorageManager
    {
        private static readonly MessageWrapper messageWrapper = new MessageWrapper(211, 63, "Data Storage Manager");

        /// <summary>
        /// Keyed by transaction object; an entry lives from the first GetTempFolder call for that
        /// transaction until RemoveTempFolder.
        /// </summary>
        private static readonly Dictionary<StorageTransaction, string> tempFolders = new Dictionary<StorageTransaction, string>();

        private readonly Dictionary<CfgDeskApplicationId, ApplicationStorage> applications = new Dictionary<CfgDeskApplicationId, ApplicationStorage>();

        public IApplicationStorage RegisterApplication(CfgDeskApplicationId applicationId, string applicationPath)
        {
            lock (this.applications)
            {
                // A duplicate id throws DataStorageException here rather than the
                // ArgumentException that Dictionary.Add would raise, and the existing storage
                // stays registered.
                if (this.applications.ContainsKey(applicationId))
                {
                    throw new DataStorageException("The application is already registered.");
                }

                var storage = new ApplicationStorage(applicationPath);
                this.applications.Add(applicationId, storage);
                return storage;
            }
        }

        public void UnregisterApplication(CfgDeskApplicationId applicationId)
        {
            lock (this.applications)
            {
                // An id that was never registered is ignored, since Dictionary.Remove just returns
                // false.
                this.applications.Remove(applicationId);
            }
        }

        public IApplicationStorage GetApplicationStorage(CfgDeskApplicationId applicationId)
        {
            lock (this.applications)
            {
                ApplicationStorage storage;
                // Returns null when the id is unknown, because TryGetValue leaves storage at its
                // default.
                this.applications.TryGetValue(applicationId, out storage);
                return storage;
            }
        }

        public string GetApplicationPath(CfgDeskApplicationId applicationId)
        {
            ApplicationStorage storage = (ApplicationStorage)this.GetApplicationStorage(applicationId);
            return storage == null ? null : storage.FullPath;
        }

        public IStoragePart LoadCfgUnit(string partName, string partPath)
        {
            // The package has no parent, so its FullPath is partPath exactly as given.
            return new DirectoryPackage(partName, partPath, PackageIntegrity.Incremental, null);
        }

        internal static void SubmitMessage(BaseMessage message)
        {
            messageWrapper.Submit(message);
        }

        /// <summary>
        /// The folder that holds the writes of one transaction; created on first use.
        /// </summary>
        internal static string GetTempFolder(StorageTransaction transaction)
        {
            lock (tempFolders)
            {
                string folder;
                if (!tempFolders.TryGetValue(transaction, out folder))
                {
                    // Each transaction gets a fresh GUID-named subfolder, such as
                    // <temp>/DataStorageManager/<32 hex digits>, so concurrent transactions never
                    // share files.
                    folder = Path.Combine(Path.GetTempPath(), "DataStorageManager", Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(folder);
                    tempFolders.Add(transaction, folder);
                }

                return folder;
            }
        }

        internal static void RemoveTempFolder(StorageTransaction transaction)
        {
            string folder;
            lock (tempFolders)
            {
                if (!tempFolders.TryGetValue(transaction, out folder))
                {
                    return;
                }

                tempFolders.Remove(transaction);
            }

            // The map entry is removed under the lock, but the recursive delete runs outside it,
            // so other callers of GetTempFolder are not blocked while files are deleted.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
