/*
 * Defines the error message for when a device type yields no hardware plugins: severity ERROR,
 * module 211/38, message code 2, an OK dialog and the device type as parameter.
 */
using torneTec.Common.MessageHandler;

/* NO NAMESPACE CHANGE */
namespace torneTec.HostCoreServer.PlatformManager.Messages
{
    public class ErrorHardwarePlugin : BaseMessage
    {
        public ErrorHardwarePlugin(object deviceType)
            : base(Severity.ERROR)
        {
            this.ModuleName = "PlatformManager";
            this.MainModuleNumber = 211;
            this.SubModuleNumber = 38;
            this.MessageCode = 2;
            this.DialogFormat = DialogFormat.OK;
            this.AddParameter(deviceType);
        }
    }
}
