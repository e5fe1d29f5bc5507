namespace torneTec.HostCoreServer.DataStoring
{
    using System;
    using System.IO;
    using System.IO.Compression;

    /// <summary>
    /// Class to support packing of files.
    /// </summary>
    /// <remarks>
    ///     <para>This class creates support for packing and unpacking zip files</para>
    /// </remarks>
    public class ZipHelper : IZipHelper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZipHelper"/> class.
        /// </summary>
        public ZipHelper()
        {
        }

        /// <summary>
        /// Packs all files from directory into a zip file.
        /// </summary>
        /// <param name="zipFile">The zip file.</param>
        /// <param name="source">The source directory.</param>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        /// <exception cref="DataStorageException">An exception occurred while creating the zip file.</exception>
        public void ZipDirectory(string zipFile, string source, bool recursive)
        {
            // Checked before the try block, so a missing source throws DirectoryNotFoundException
            // directly rather than being wrapped in DataStorageException.
            if (!Directory.Exists(source))
            {
                throw new DirectoryNotFoundException("Source directory '" + source + "' not found.");
            }

            try
            {
                // Create directory tree of destination (zip file) directory if required.
                string destDir = Path.GetDirectoryName(zipFile);

                // Path.GetDirectoryName returns an empty string for a bare file name.
                // Directory.CreateDirectory rejects that, so the error comes back wrapped in
                // DataStorageException.
                if (!Directory.Exists(destDir))
                {
                    Directory.CreateDirectory(destDir);
                }

                // overwrite existing zip files.
                if (File.Exists(zipFile))
                {
                    // The old zip is deleted first, so ZipFile.CreateFromDirectory does not fail
                    // on an existing file.
                    File.Delete(zipFile);
                }

                if (!recursive)
                {
                    // only the toplevel directory files are zipped
                    string[] files = Directory.GetFiles(source, "*", SearchOption.TopDirectoryOnly);

                    using (var zipToOpen = new FileStream(zipFile, FileMode.Create))
                    using (var archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
                    {
                        foreach (var file in files)
                        {
                            // Entries keep only the file name, so the archive is flat.
                            archive.CreateEntryFromFile(file, Path.GetFileName(file));
                        }
                    }
                }
                else
                {
                    ZipFile.CreateFromDirectory(source, zipFile);
                }
            }
            catch (Exception exp)
            {
                throw new DataStorageException("An exception occurred while creating the zip file.", exp);
            }
        }

        /// <summary>
        /// Unpacks zip file into a directory.
        /// </summary>
        /// <param name="zipFile">The zip file.</param>
        /// <param name="destination">The destination directory.</param>
        /// <exception cref="DataStorageException">An exception occurred while extracting the zip file.</exception>
        public void Unzip(string zipFile, string destination)
        {
            // The not-found case throws DirectoryNotFoundException even though a file is missing.
            if (!File.Exists(zipFile))
            {
                throw new DirectoryNotFoundException("Zip file '" + zipFile + "' not found.");
            }

            try
            {
                // ExtractToDirectory throws if an entry's target file already exists, and that
                // error comes back wrapped in DataStorageException.
                ZipFile.ExtractToDirectory(zipFile, destination);
            }
            catch (Exception exp)
            {
                throw new DataStorageException("An exception occurred while extracting the zip file.", exp);
            }
        }
    }
}
