namespace torneTec.ConfigurationDesk.HCSAccess.Messages {
    using torneTec.Common.MessageHandler;
    
    
    /// <summary>
    /// This message is shown if the number entered for new Interfaces is no valid number.
    /// </summary>
    public class ErrorNewElementsNumberNotValid : BaseMessage {
        
        /// <summary>
        /// Initializes a new instance of the Messages.ErrorNewElementsNumberNotValid class.
        /// </summary>
        public ErrorNewElementsNumberNotValid(string EnteredValue) : 
                base(Severity.Error) {
            // Module name and the module numbers 201 and 9 are shared by all these messages; only
            // MessageCode tells them apart.
            this.ModuleName = "ConfigurationManager";
            this.MainModuleNumber = 201;
            this.SubModuleNumber = 9;
            this.MessageCode = 1005;
            this.DialogFormat = DialogFormat.DialogAllowsMoreDetails;
            // The entered text is passed as given, so an unparsable or empty entry can still be
            // shown to the user.
            this.AddParameter(EnteredValue);
        }
    }
}
