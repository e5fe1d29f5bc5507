namespace torneTec.HostCoreServer.DataStoring.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Object representing a message which should indicate that access to a file was denied.
    /// </summary>
    public class AccessDeniedMsg : BaseMessage
    {
        /// <summary>Initializes a new instance of the <see cref="AccessDeniedMsg"/> class.</summary>
        /// <param name="fileName">The name of the file.</param>
        public AccessDeniedMsg(string fileName)
            : base(Severity.Error)
        {
            ModuleName = "Data Storage Manager";
            MainModuleNumber = 211;
            SubModuleNumber = 63;
            MessageCode = 4;
            DialogFormat = DialogFormat.OkOnly;

            // The file name is the only message parameter.
            AddParameter(fileName);
        }
    }
}
