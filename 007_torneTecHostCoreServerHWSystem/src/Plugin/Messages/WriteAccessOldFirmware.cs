/*
 * Parameterless error-severity Plugin message, code 4 under main module 211 and submodule 11,
 * using the dialog format that adds a solution to code and description.
 */
namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
    public class WriteAccessOldFirmware : torneTec.HostCoreServer.HWSystem.Messages.BaseMessage
    {
        public WriteAccessOldFirmware() :
            base(torneTec.HostCoreServer.HWSystem.Messages.Severity.Error)
        {
            ModuleName = "Plugin";
            MainModuleNumber = 211;
            SubModuleNumber = 11;
            MessageCode = 4;
            DialogFormat = torneTec.HostCoreServer.HWSystem.Messages.DialogFormat.ErrorCodeDescriptionSolution;
        }
    }
}
