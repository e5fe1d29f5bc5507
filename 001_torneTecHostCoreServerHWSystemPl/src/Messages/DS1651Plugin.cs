/*
 * Defines plugin error messages, each built in its constructor on BaseMessage with Error severity,
 * module name Plugin, main number 213 and sub number 1. They differ only in message code, dialog
 * format and the parameters added.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    /// <summary>
    /// Message code 1, with the DS number as its single parameter.
    /// </summary>
    public class CorruptXmlFileFound : BaseMessage
    {
        public CorruptXmlFileFound(Object DSNumber) : base(Severity.Error)
        {
            ModuleName = "Plugin";
            MainModuleNumber = 213;
            SubModuleNumber = 1;
            MessageCode = 1;
            DialogFormat = DialogFormat.Format12;
            AddParameter(DSNumber);
        }
    }
    /// <summary>
    /// Code 3 with Format12; the four parameters are added in the order given, which fixes their
    /// order in the message.
    /// </summary>
    public class ErrorModuleRelatedParameters : BaseMessage
    {
        public ErrorModuleRelatedParameters(string parameter1, string parameter2, string moduleName, string constraint)
            : base(Severity.Error)
        {
            ModuleName = "Plugin";
            MainModuleNumber = 213;
            SubModuleNumber = 1;
            MessageCode = 3;
            DialogFormat = DialogFormat.Format12;
            AddParameter(parameter1);
            AddParameter(parameter2);
            AddParameter(moduleName);
            AddParameter(constraint);
        }
    }
    /// <summary>
    /// Code 4 uses Format1 instead of Format12 and adds the channel name between the two parameters
    /// and the module name.
    /// </summary>
    public class ErrorChannelRelatedParameters : BaseMessage
    {
        public ErrorChannelRelatedParameters(string parameter1, string parameter2, string channelName, string moduleName, string constraint)
            : base(Severity.Error)
        {
            ModuleName = "Plugin";
            MainModuleNumber = 213;
            SubModuleNumber = 1;
            MessageCode = 4;
            DialogFormat = DialogFormat.Format1;
            AddParameter(parameter1);
            AddParameter(parameter2);
            AddParameter(channelName);
            AddParameter(moduleName);
            AddParameter(constraint);
        }
    }
}
