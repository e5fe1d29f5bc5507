namespace torneTec.ConfigurationDesk.HCSAccess.Messages {
    using torneTec.Common.MessageHandler;
    
    
    /// <summary>
    /// This message is shown if the number for requested new Interfaces is below the current minimum value.
    /// </summary>
    public class ErrorNewElementsNumberExceedsMinimum : BaseMessage {
        
        /// <summary>
        /// Initializes a new instance of the Messages.ErrorNewElementsNumberExceedsMinimum class.
        /// </summary>
        public ErrorNewElementsNumberExceedsMinimum(string EnteredValue, int MinValue) : 
                base(Severity.Error) {
            // Same module numbers as the other messages here, with code 1006 marking the
            // below-minimum case.
            this.ModuleName = "ConfigurationManager";
            this.MainModuleNumber = 201;
            this.SubModuleNumber = 9;
            this.MessageCode = 1006;
            this.DialogFormat = DialogFormat.DialogAllowsMoreDetails;
            // Parameters are added in order, so the entered text comes first and the minimum
            // second.
            this.AddParameter(EnteredValue);
            this.AddParameter(MinValue);
        }
    }
}
