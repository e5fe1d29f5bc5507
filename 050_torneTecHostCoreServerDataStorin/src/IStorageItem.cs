using System;
using System.IO;
using System.Linq;

namespace torneTec.HostCoreServer.DataStoring
{
    /// <summary>The storage item represents a file stored in the dataStorageManager </summary>
    public interface IStorageItem
    {
        /// <summary>
        /// a unique name of this item inside the storagePackage
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Returns a stream to read the data of a storage item <see cref="StorageItemMode" />   
        /// </summary>
        [Obsolete("Use Open(storageMode, null) when reading from a storage item")]
        Stream Open(StorageItemMode storageMode);

        /// <summary>
        /// Returns a stream to read or write the data of a storage item with a transaction
        /// </summary>
        /// <param name="token">token of the transaction, used to detect nested transactions</param>
        Stream Open(StorageItemMode storageMode, ITransactionToken token);

        /// <summary>
        /// Copy the file sourceFile into the current item
        /// </summary>
        void CopyFromFile(string sourceFile, ITransactionToken token);

        /// <summary>
        /// Copy the current item from the storage area to the file destinationFile.
        /// The parent folder of the destination file will be created automatically.
        /// If the destination file already exists, it gets overwritten
        /// </summary>
        /// <param name="destinationFile">Copy the current item from the storage area to this file</param>
        void CopyToFile(string destinationFile);

        /// <summary>
        /// Copy the current item from the storage area to a file in the current process temporary directory.
        /// E.g.: For a XML file stored in a <see cref="IStoragePart">storage package</see> with a zip file type 
        /// the CopyToFile function can be used to unpack the content of the zip file to a temporary file that
        /// has .xml extension, instead of .zip extension
        /// </summary>
        string CopyToFile();
    }
}
