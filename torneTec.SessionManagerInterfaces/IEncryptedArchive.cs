using torneTec.SessionManagerInterfaces.Enums;

namespace torneTec.SessionManagerInterfaces
{
    /// <summary>
    /// An encrypted product archive and the folder it is extracted to.
    /// </summary>
    public interface IEncryptedArchive
    {
        string SourcePath { get; }

        string TargetFolderPath { get; }

        EncryptedArchiveState State { get; }
    }
}
