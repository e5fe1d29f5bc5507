/*
 * Error-severity Plugin message with code 8 under main module 211 and submodule 11, carrying the
 * supplied DS number as its only parameter, shown as error code and description.
 */
using System;
namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    public class CannotInitiateMonitoring : torneTec.HostCoreServer.HWSystem.Messages.BaseMessage
    {
        public CannotInitiateMonitoring(System.Object DSNumber)
            : base(torneTec.HostCoreServer.HWSystem.Messages.Severity.Error)
        {
            this.ModuleName = "Plugin";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 11;
            this.MessageCode = 8;
            this.DialogFormat = torneTec.HostCoreServer.HWSystem.Messages.DialogFormat.ErrorCodeDescription;
            this.AddParameter(DSNumber);
        }
    }
}
