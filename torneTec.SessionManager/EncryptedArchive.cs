using System.IO;
using System.Linq;
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManagerInterfaces.Enums;

namespace torneTec.SessionManager
{
    public class EncryptedArchive : IEncryptedArchive
    {
        private readonly bool requiredToStart;

        internal EncryptedArchive(string sourcePath, string targetFolderPath, bool requiredToStart)
        {
            SourcePath = sourcePath;
            TargetFolderPath = targetFolderPath;
            this.requiredToStart = requiredToStart;
        }

        public string SourcePath { get; }

        public string TargetFolderPath { get; }

        /// <summary>
        /// Read from the disk on each call: installed when the archive file is there, extracted
        /// when its target folder holds anything. ProductIsActivated needs a licence for the
        /// product, and this back end grants none, so it is never set here.
        /// </summary>
        public EncryptedArchiveState State
        {
            get
            {
                EncryptedArchiveState state = 0;
                if (File.Exists(SourcePath))
                {
                    state |= EncryptedArchiveState.ProductIsInstalled;
                }
                if (Directory.Exists(TargetFolderPath) && Directory.EnumerateFileSystemEntries(TargetFolderPath).Any())
                {
                    state |= EncryptedArchiveState.ProductIsExtracted;
                }
                if (requiredToStart)
                {
                    state |= EncryptedArchiveState.ProductIsRequiredToStart;
                }
                return state;
            }
        }
    }
}
