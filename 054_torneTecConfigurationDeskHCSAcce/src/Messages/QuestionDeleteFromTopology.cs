/*
 * Defines a question-severity message with OK and Cancel buttons and no parameters, using code
 * 10001 under module 201, sub-module 9.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.ConfigurationDesk.HCSAccess.Messages
{
    public class QuestionDeleteFromTopology : BaseMessage
    {
        public QuestionDeleteFromTopology()
              :
            base(Severity.QUESTION)
        {
            ModuleName = "ConfigurationManager";
            MainModuleNumber = 201;
            SubModuleNumber = 9;
            MessageCode = 10001;
            DialogFormat = DialogFormat.BTN_OK_CANCEL;
        }
    }
}
