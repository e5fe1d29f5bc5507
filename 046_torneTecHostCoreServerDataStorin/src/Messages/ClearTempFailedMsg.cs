namespace torneTec.HostCoreServer.DataStoring.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Object representing a message which should indicate that a temporary commit folder could not be removed.
    /// </summary>
    public class ClearTempFailedMsg : BaseMessage
    {
        /// <summary>Initializes a new instance of the <see cref="ClearTempFailedMsg"/> class.</summary>
        public ClearTempFailedMsg()
            : base(Severity.Warning)
        {
            ModuleName = "Data Storage Manager";
            MainModuleNumber = 211;
            SubModuleNumber = 63;
            // Codes 1 to 4 under main module 211 and sub-module 63 tell the storage messages
            // apart. Each message needs its own code.
            MessageCode = 1;
            // A warning that asks a yes or no question, while the commit result is still returned.
            DialogFormat = DialogFormat.YesNo;
        }
    }
}
