/*
 * Builds an information-severity question about deleting from the topology, with a dialog format
 * that allows a No answer. It uses the same module numbers as the ConfigurationManager error
 * messages and takes no parameters.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.ConfigurationDesk.HCSAccess.Messages
{
    public class QuestionDeleteFromTopology : BaseMessage
    {
        public QuestionDeleteFromTopology() :
            base(Severity.Information)
        {
            this.ModuleName = "ConfigurationManager";
            this.MainModuleNumber = 201;
            this.SubModuleNumber = 9;
            this.MessageCode = 10001;
            this.DialogFormat = DialogFormat.DialogAllowsNo;
        }
    }
}
