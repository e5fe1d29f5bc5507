/*
 * Defines the plugin's error messages. Each one is a BaseMessage built with ERROR severity, module
 * name "Plugin", main module 213 and sub module 1, and they differ only in message code, dialog
 * format and the parameters they carry. Each constructor adds its arguments as message parameters
 * in the order they are passed.
 */
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    namespace Messages
    {
        public class CorruptXmlFileFound : BaseMessage
        {
            public CorruptXmlFileFound(object DSNumber)
                : base(Severity.ERROR)
            {
                this.ModuleName = "Plugin";
                this.MainModuleNumber = 213;
                this.SubModuleNumber = 1;
                this.MessageCode = 1;
                this.DialogFormat = torneTec.Common.MessageHandler.DialogFormat.DefaultFormat;
                // DSNumber is typed as object, so any value can be passed as the single parameter
                // of message code 1.
                this.AddParameter(DSNumber);
            }
        }
        public class ErrorModuleRelatedParameters : BaseMessage
        {
            public ErrorModuleRelatedParameters(string parameter1, string parameter2, string moduleName, string constraint)
                : base(Severity.ERROR)
            {
                this.ModuleName = "Plugin";
                this.MainModuleNumber = 213;
                this.SubModuleNumber = 1;
                this.MessageCode = 3;
                this.DialogFormat = torneTec.Common.MessageHandler.DialogFormat.DefaultFormat;
                // Parameters are appended in this order: the two parameter names, then the module
                // name, then the constraint.
                this.AddParameter(parameter1);
                this.AddParameter(parameter2);
                this.AddParameter(moduleName);
                this.AddParameter(constraint);
            }
        }
        public class ErrorChannelRelatedParameters : BaseMessage
        {
            public ErrorChannelRelatedParameters(string parameter1, string parameter2, string channelName, string moduleName, string constraint)
                : base(Severity.ERROR)
            {
                this.ModuleName = "Plugin";
                this.MainModuleNumber = 213;
                this.SubModuleNumber = 1;
                this.MessageCode = 4;
                // This message uses IgnoreMultiply, while the other two use DefaultFormat.
                this.DialogFormat = torneTec.Common.MessageHandler.DialogFormat.IgnoreMultiply;
                this.AddParameter(parameter1);
                this.AddParameter(parameter2);
                this.AddParameter(channelName);
                this.AddParameter(moduleName);
                this.AddParameter(constraint);
            }
        }
    }
}
