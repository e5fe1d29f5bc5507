/*
 * Defines an informational message with a single OK button and no parameters, identified by module
 * 201, sub-module 9 and code 1.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.ConfigurationDesk.HCSAccess.Messages
{
    public class InfoGenerateModelInterfaces : BaseMessage
    {
        public InfoGenerateModelInterfaces()
              :
            base(Severity.INFO)
        {
            ModuleName = "ConfigurationManager";
            MainModuleNumber = 201;
            SubModuleNumber = 9;
            MessageCode = 1;
            DialogFormat = DialogFormat.BTN_OK;
        }
    }
}
