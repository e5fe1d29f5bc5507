using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using torneTec.SessionManagerGUI.UserMessages;

namespace torneTec.SessionManagerGUI.LicenseKeyStore
{
    /// <summary>
    /// Kinds of files in the key store, by extension: .key, .lic, .zip, .piz (a packed key disk, a zip file).
    /// </summary>
    public enum FileKind
    {
        Unknown,
        KeyFile,
        RuntimeFile,
        ZipFile,
        PizFile
    }

    /// <summary>
    /// A file in the key store; a packed file lists the files it holds as its items.
    /// </summary>
    public class KeyStoreItem
    {
        /// <summary>
        /// The kinds under their key store names.
        /// </summary>
        public static class ItemKind
        {
            public const FileKind License = FileKind.RuntimeFile;
            public const FileKind Key = FileKind.KeyFile;
        }

        public class ItemList
        {
            public List<KeyStoreItem> Item { get; } = new List<KeyStoreItem>();
        }

        internal KeyStoreItem(FileInfo file)
        {
            LocalFullPath = file;
            Id = file.FullName;
            switch (file.Extension.ToLowerInvariant())
            {
                case ".key": Kind = FileKind.KeyFile; break;
                case ".lic": Kind = FileKind.RuntimeFile; break;
                case ".zip": Kind = FileKind.ZipFile; break;
                case ".piz": Kind = FileKind.PizFile; break;
            }
            Valid = file.Exists && Kind != FileKind.Unknown;
            if (Valid && (Kind == FileKind.ZipFile || Kind == FileKind.PizFile))
            {
                Items = new ItemList();
                var content = new DirectoryInfo(file.FullName + ".content");
                if (!content.Exists)
                {
                    ZipFile.ExtractToDirectory(file.FullName, content.FullName);
                }
                Items.Item.AddRange(content.GetFiles("*", SearchOption.AllDirectories).Select(f => new KeyStoreItem(f)));
            }
        }

        public string Id { get; private set; }

        public bool Valid { get; private set; }

        public FileKind Kind { get; private set; }

        public FileInfo LocalFullPath { get; private set; }

        public ItemList Items { get; private set; }
    }

    /// <summary>
    /// The key store: licence and key files the user added, copied into the KeyStore folder of the
    /// session manager's data folder.
    /// </summary>
    public class KeyStore
    {
        private static KeyStore instance;
        private readonly List<KeyStoreItem> items = new List<KeyStoreItem>();

        public static KeyStore Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyStore();
                    instance.ReadKeystoreToCache();
                }
                return instance;
            }
        }

        public IList<KeyStoreItem> Items
        {
            get { return items; }
        }

        private static DirectoryInfo Folder
        {
            get { return Directory.CreateDirectory(Path.Combine(SessionManager.Constants.ProgramDataTornetecFolder, "KeyStore")); }
        }

        public bool ReadKeystoreToCache()
        {
            items.Clear();
            try
            {
                items.AddRange(Folder.GetFiles().Select(f => new KeyStoreItem(f)));
                return true;
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Reading the keystore failed.", ex, true);
                return false;
            }
        }

        /// <summary>
        /// Copies the file into the key store and returns its id.
        /// </summary>
        public string Add(string fileName, out bool alreadyContained)
        {
            string target = Path.Combine(Folder.FullName, Path.GetFileName(fileName));
            alreadyContained = items.Any(i => i.Id == target);
            if (!alreadyContained)
            {
                File.Copy(fileName, target, true);
                items.Add(new KeyStoreItem(new FileInfo(target)));
            }
            return target;
        }

        public KeyStoreItem GetById(string id)
        {
            return items.FirstOrDefault(i => i.Id == id);
        }

        public void Remove(KeyStoreItem item)
        {
            items.Remove(item);
            item.LocalFullPath.Delete();
        }

        /// <summary>
        /// Writes the files of the key store into one zip file.
        /// </summary>
        public void Export(string fileName)
        {
            File.Delete(fileName);
            using (ZipArchive archive = ZipFile.Open(fileName, ZipArchiveMode.Create))
            {
                foreach (FileInfo file in Folder.GetFiles())
                {
                    archive.CreateEntryFromFile(file.FullName, file.Name);
                }
            }
        }

        /// <summary>
        /// Replaces the key store with the files of an exported one.
        /// </summary>
        public bool ImportReplaceKeyStore(string fileName)
        {
            try
            {
                DirectoryInfo folder = Folder;
                folder.Delete(true);
                ZipFile.ExtractToDirectory(fileName, folder.FullName);
                return true;
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Importing the keystore failed: " + fileName, ex, true);
                return false;
            }
        }
    }
}
