using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    /// <summary>
    /// Message class for ChannelRelatedParameters error message
    /// </summary>
    public class ErrorChannelRelatedParameters : BaseMessage
    {
        /// <summary>
        /// Constructor that creates the message with given parameters
        /// </summary>
        /// <param name="parameter1">The value of node 1 parameter</param>
        /// <param name="parameter2">The value of node 2 parameter</param>
        /// <param name="channelName">The channel name</param>
        /// <param name="moduleName">The module name</param>
        /// <param name="constraint">The constraint</param>
        public ErrorChannelRelatedParameters(string parameter1, string parameter2, string channelName, string moduleName, string constraint)
            : base(Severity.Error)
        {
            this.ModuleName = "Plugin";
            this.MainModuleNumber = 213;
            this.SubModuleNumber = 1;
            // Code 4 in the same module and sub-module.
            this.MessageCode = 4;
            // Unlike the other plugin errors, this message uses a countdown dialog without cancel
            // instead of an OK button.
            this.DialogFormat = (DialogFormat.CountdownNoCancel| DialogFormat.None);
            // The five parameters are positional in the message text; keep the order.
            this.AddParameter(parameter1);
            this.AddParameter(parameter2);
            this.AddParameter(channelName);
            this.AddParameter(moduleName);
            this.AddParameter(constraint);
        }
    }
}
