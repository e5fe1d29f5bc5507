using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    /// <summary>
    /// Message class for ModuleRelatedParameters error message
    /// </summary>
    public class ErrorModuleRelatedParameters : BaseMessage
    {
        /// <summary>
        /// Constructor that creates the message with given parameters
        /// </summary>
        /// <param name="parameter1">The value of parent parameter</param>
        /// <param name="parameter2">The value of child parameter</param>
        /// <param name="moduleName">The module name</param>
        /// <param name="constraint">The constraint</param>
        public ErrorModuleRelatedParameters(string parameter1, string parameter2, string moduleName, string constraint)
            : base(Severity.Error)
        {
            this.ModuleName = "Plugin";
            this.MainModuleNumber = 213;
            this.SubModuleNumber = 1;
            // Code 3 in the same module and sub-module as the other plugin messages.
            this.MessageCode = 3;
            this.DialogFormat = (DialogFormat.OnlyButtonOk | DialogFormat.Error);
            // Parameters are positional in the message text, so the order of the four calls
            // matters.
            this.AddParameter(parameter1);
            this.AddParameter(parameter2);
            this.AddParameter(moduleName);
            this.AddParameter(constraint);
        }
    }
}
