/*
 * Parameterless error-severity Plugin message, code 5 under main module 211 and submodule 11,
 * shown in the error-code-and-description dialog format; the read-side counterpart of code 4.
 */
namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    public class ReadAccessOldFirmware : torneTec.HostCoreServer.HWSystem.Messages.BaseMessage
    {
        public ReadAccessOldFirmware()
            : base(torneTec.HostCoreServer.HWSystem.Messages.Severity.Error)
        {
            this.ModuleName = "Plugin";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 11;
            this.MessageCode = 5;
            this.DialogFormat = torneTec.HostCoreServer.HWSystem.Messages.DialogFormat.ErrorCodeDescription;
        }
    }
}
