/*
 * Error-severity Plugin message with code 2 under main module 211 and submodule 11, carrying one
 * parameter and using the dialog format that adds additional text to code and description.
 */
using System;
namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    public class NameByteCountTooLong : torneTec.HostCoreServer.HWSystem.Messages.BaseMessage
    {
        public NameByteCountTooLong(System.Object param1)
            : base(torneTec.HostCoreServer.HWSystem.Messages.Severity.Error)
        {
            this.ModuleName = "Plugin";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 11;
            this.MessageCode = 2;
            this.DialogFormat = torneTec.HostCoreServer.HWSystem.Messages.DialogFormat.ErrorCodeDescriptionAdditional;
            this.AddParameter(param1);
        }
    }
}
