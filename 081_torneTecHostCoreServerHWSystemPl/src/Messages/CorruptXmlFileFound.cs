using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    /// <summary>
    /// Message class for CorruptXmlFileFound message
    /// </summary>
    public class CorruptXmlFileFound : BaseMessage
    {
        /// <summary>
        /// Constructor that creates the message with given parameters
        /// </summary>
        /// <param name="DSNumber">The DSNumber</param>
        public CorruptXmlFileFound(object DSNumber)
            : base(Severity.Error)
        {
            // The module name and numbers together identify the message; codes must stay unique
            // within module 213, sub-module 1.
            this.ModuleName = "Plugin";
            this.MainModuleNumber = 213;
            this.SubModuleNumber = 1;
            this.MessageCode = 1;
            this.DialogFormat = (DialogFormat.OnlyButtonOk | DialogFormat.Error);
            // The DS number is the single format parameter of the message text.
            this.AddParameter(DSNumber);
        }
    }
}
