/*
 * Defines the error message submitted when the loader returns no hardware access objects: severity
 * ERROR, module 211/38, message code 1, an OK dialog and no parameters.
 */
using torneTec.Common.MessageHandler;

/* NO NAMESPACE CHANGE */
namespace torneTec.HostCoreServer.PlatformManager.Messages
{
    public class ErrorHardwareAccess : BaseMessage
    {
        public ErrorHardwareAccess()
            : base(Severity.ERROR)
        {
            this.ModuleName = "PlatformManager";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 38;
            this.MessageCode = 1;
            this.DialogFormat = DialogFormat.OK;
        }
    }
}
