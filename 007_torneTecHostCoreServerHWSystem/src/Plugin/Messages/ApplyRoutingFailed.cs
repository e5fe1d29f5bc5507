/*
 * Error-severity Plugin message with code 3 under main module 211 and submodule 11, carrying one
 * caller-supplied parameter and shown in the error-code-and-description dialog format.
 */
using System;
namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    public class ApplyRoutingFailed : torneTec.HostCoreServer.HWSystem.Messages.BaseMessage
    {
        public ApplyRoutingFailed(System.Object param1)
            : base(torneTec.HostCoreServer.HWSystem.Messages.Severity.Error)
        {
            this.ModuleName = "Plugin";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 11;
            this.MessageCode = 3;
            this.DialogFormat = torneTec.HostCoreServer.HWSystem.Messages.DialogFormat.ErrorCodeDescription;
            this.AddParameter(param1);
        }
    }
}
