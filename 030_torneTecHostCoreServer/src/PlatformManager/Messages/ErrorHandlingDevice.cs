/*
 * Defines the error message for when notifying a new-device listener throws: severity ERROR,
 * module 211/38, message code 3, an OK dialog and the device serial number as parameter.
 */
using torneTec.Common.MessageHandler;

/* NO NAMESPACE CHANGE */
namespace torneTec.HostCoreServer.PlatformManager.Messages
{
    public class ErrorHandlingDevice : BaseMessage
    {
        public ErrorHandlingDevice(string serialNumber)
            : base(Severity.ERROR)
        {
            this.ModuleName = "PlatformManager";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 38;
            this.MessageCode = 3;
            this.DialogFormat = DialogFormat.OK;
            this.AddParameter(serialNumber);
        }
    }
}
