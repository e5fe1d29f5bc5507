/*
 * Exposes a read-only view of an encrypted archive: the constructor reads its source path, target
 * folder and state flags once, and the boolean properties test bits of that stored state.
 */
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManagerInterfaces.Enums;

namespace torneTec.DsMint.ProductInformationProvider
{
    public class ProductArchive
    {
        /// <summary>
        /// Internal constructor to prevent creation of instances.
        /// </summary>
        internal ProductArchive(IEncryptedArchive encryptedArchive)
        {
            SourcePath = encryptedArchive.SourcePath;
            TargetFolderPath = encryptedArchive.TargetFolderPath;
            State = encryptedArchive.State;
        }

        public string SourcePath { get; }
        public string TargetFolderPath { get; }
        private EncryptedArchiveState State { get; }

        /// <summary>
        /// HasFlag with the combined mask is true only when all three bits (activated, installed
        /// and extracted) are set; if any one is missing the result is false.
        /// </summary>
        public bool IsInSync => State.HasFlag(EncryptedArchiveState.ProductIsActivated | EncryptedArchiveState.ProductIsInstalled | EncryptedArchiveState.ProductIsExtracted);
        public bool IsInstalled => State.HasFlag(EncryptedArchiveState.ProductIsInstalled);
        public bool IsExtracted => State.HasFlag(EncryptedArchiveState.ProductIsExtracted);
        public bool RequiredToStart => State.HasFlag(EncryptedArchiveState.ProductIsRequiredToStart);
    }
}
