namespace torneTec.ConfigurationDesk.HCSAccess.Messages {
    using torneTec.Common.MessageHandler;
    
    
    /// <summary>
    /// This message is shown if the number for requested new Interfaces exceeds the maximum resources
    /// available on the current back-end.
    /// </summary>
    public class ErrorNewElementsNumberExceedsMaximum : BaseMessage {
        
        /// <summary>
        /// Raised when the requested count is more than the current back-end can provide.
        /// </summary>
        public ErrorNewElementsNumberExceedsMaximum(string EnteredValue, int MaxNumber)
            : 
                base(Severity.Error) {
            this.ModuleName = "ConfigurationManager";
            this.MainModuleNumber = 201;
            this.SubModuleNumber = 9;
            this.MessageCode = 1007;
            this.DialogFormat = DialogFormat.DialogAllowsMoreDetails;
            // The entered text is the first parameter and the back-end maximum the second;
            // swapping the AddParameter calls swaps them.
            this.AddParameter(EnteredValue);
            this.AddParameter(MaxNumber);
        }
    }
}
