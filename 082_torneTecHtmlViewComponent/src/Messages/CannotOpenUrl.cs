namespace torneTec.HtmlViewComponent.Messages
{
    using torneTec.Common.MessageHandler;

    /// <summary>
    /// Message class for internal message that a URL cannot be opened.
    /// </summary>
    public class CannotOpenUrl : BaseMessage
    {
        /// <summary>
        /// Error message with URL and message text as parameters, in that order. It is a
        /// timed-dismiss popup, so SubmitMessage does not show it through DisplayMessages.
        /// </summary>
        public CannotOpenUrl(string url, string message) :
            base(Severity.Error)
        {
            // The module name and numbers must equal those used by HtmlViewComponent; the message
            // code 2 identifies this text.
            ModuleName = "HtmlViewComponent";
            MainModuleNumber = 2;
            SubModuleNumber = 290;
            MessageCode = 2;
            DialogFormat = DialogFormat.PopupTimedDismissSystemModal;
            AddParameter(url);
            AddParameter(message);
        }
    }
}
