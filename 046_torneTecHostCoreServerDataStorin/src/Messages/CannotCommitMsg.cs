namespace torneTec.HostCoreServer.DataStoring.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Object representing a message which should indicate that the files could not be committed to disk.
    /// </summary>
    public class CannotCommitMsg : BaseMessage
    {
        /// <summary>Initializes a new instance of the <see cref="CannotCommitMsg"/> class.</summary>
        public CannotCommitMsg()
            : base(Severity.Error)
        {
            ModuleName = "Data Storage Manager";
            MainModuleNumber = 211;
            SubModuleNumber = 63;
            MessageCode = 3;
            // Sent when the pre-commit check fails, before any file is moved.
            DialogFormat = DialogFormat.OkOnly;
        }
    }
}
