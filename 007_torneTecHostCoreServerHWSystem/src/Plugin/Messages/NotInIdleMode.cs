/*
 * Parameterless error-severity Plugin message, code 10 under main module 211 and submodule 11,
 * shown in the error-code-and-description dialog format with no parameters to fill in.
 */
namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    public class NotInIdleMode : torneTec.HostCoreServer.HWSystem.Messages.BaseMessage
    {
        public NotInIdleMode()
            : base(torneTec.HostCoreServer.HWSystem.Messages.Severity.Error)
        {
            this.ModuleName = "Plugin";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 11;
            this.MessageCode = 10;
            this.DialogFormat = torneTec.HostCoreServer.HWSystem.Messages.DialogFormat.ErrorCodeDescription;
        }
    }
}
