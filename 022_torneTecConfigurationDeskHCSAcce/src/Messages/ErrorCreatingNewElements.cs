/*
 * Builds the error message reporting that only some requested new elements could be created. It
 * passes the action type, the count not created, the count requested and the element type to the
 * shared message base.
 */
namespace torneTec.ConfigurationDesk.HCSAccess.Messages {
    using torneTec.Common.MessageHandler;
    
    
    public class ErrorCreatingNewElements : BaseMessage {
        
        public ErrorCreatingNewElements(string ActionType, int NotCreated, int AllRequested, string Elementtype)

            : base(Severity.Error) {
            this.ModuleName = "ConfigurationManager";
            this.MainModuleNumber = 201;
            this.SubModuleNumber = 9;
            this.MessageCode = 1008;
            this.DialogFormat = DialogFormat.DialogAllowsMoreDetails;
            // Parameters are added in constructor-argument order, so reordering these calls
            // changes which value each parameter position carries.
            this.AddParameter(ActionType);
            this.AddParameter(NotCreated);
            this.AddParameter(AllRequested);
            this.AddParameter(Elementtype);
        }
    }
}
