namespace torneTec.HostCoreServer.DataStoring.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Object representing a message which should indicate that a error occured while commiting files on disk.
    /// </summary>
    public class CommitErrorMsg : BaseMessage
    {
        /// <summary>Initializes a new instance of the <see cref="CommitErrorMsg"/> class.</summary>
        public CommitErrorMsg()
            : base(Severity.Failure)
        {
            ModuleName = "Data Storage Manager";
            MainModuleNumber = 211;
            SubModuleNumber = 63;
            MessageCode = 2;
            // Severity is Failure, which sets this apart from CannotCommitMsg. The check passed
            // but the commit itself threw.
            DialogFormat = DialogFormat.OkOnly;
        }
    }
}
