using System;
using System.Security.AccessControl;

namespace torneTec.HostCoreServer.DataStoring
{
    /// <summary>
    /// A named package inside an application storage area, kept either as a folder or as an
    /// archive, which can hold both items and nested subparts.
    /// </summary>
    public interface IStoragePart
    {
        /// <summary>
        ///  The name of the package
        /// </summary>     
        string Name { get; }

        /// <summary>
        /// The type of the package
        /// </summary>     
        PackageType Type { get; }

        /// <summary>
        /// Change the underlying path of the storage with a new path. The function should be called after refactoring data,
        /// but only when no transactions are still pending. If the storage has pending transactions or is unable to move the
        /// storage data to the new destination, it will throw 
        /// </summary>
        /// <param name="newPath">The new destination that will contains the new package storage data</param>
        void UpdateStoragePath(string newPath);

        /// <summary>
        /// Returns a PacketStorage area. 
        /// </summary>
        /// <param name="name">The package name</param>
        /// <param name="path">The package path</param>
        /// <param name="type">The package type of the subpart</param>
        /// <param name="integrity">The package integrity of the subpart</param>
        /// <returns>The package storage object</returns>
        IStoragePart RegisterSubPart(string name, string path, PackageType type, PackageIntegrity integrity);

        /// <summary>
        /// Returns the registered <see cref="IStoragePart">StoragePart</see>
        /// </summary>
        /// <param name="name">The subpart name</param>
        IStoragePart GetSubStoragePart(string name);

        /// <summary>
        /// Returns the corresponding <see cref="IStorageItem">StorageItem</see>
        /// </summary>
        /// <param name="name">The component name</param>
        IStorageItem GetStorageItem(string name);

        /// <summary>
        /// Create a new transaction object. If the application storage has more subparts, creating a transaction on 
        /// a subpart has the side effect that a new transaction on on application level will be created too. This is
        /// done to ensure that all transactions of all subparts use the same transaction object and there are started at
        /// the the lowest (application) level. This makes sure that nested transaction are identified across the entire storage 
        /// </summary>
        /// <returns>The transaction object for this level</returns>
        IStorageTransaction BeginTransaction();

        /// <summary>
        /// True if the package is a compressed zip package
        /// </summary>     
        [Obsolete("Use Type property instead", true)]
        bool Compressed { get; }

        /// <summary>
        /// Returns the registered <see cref="IStoragePart">StoragePart</see>
        /// </summary>
        /// <param name="subPartName">The subpart name</param>
        /// <param name="compressed">Pass true if the suppart is a zip archive</param>
        #region Obsolete
        [Obsolete("Use RegisterSubPart instead", true)]
        IStoragePart GetSubStoragePart(string subPartName, bool compressed);
        #endregion
    }
}
