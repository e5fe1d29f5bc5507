/*
 * Builds the error message for an HTML file that cannot be opened, carrying the file name and
 * error text as its parameters.
 */
namespace torneTec.HtmlViewComponent.Messages
{
    using torneTec.Common.MessageHandler;

    public class CannotOpenHtmlFile : BaseMessage
    {
        public CannotOpenHtmlFile(string file, string error) :
            base(Severity.Error)
        {
            ModuleName = "HtmlViewComponent";
            MainModuleNumber = 2;
            SubModuleNumber = 290;
            MessageCode = 1;
            // Unlike the timed-dismiss formats, plain Popup makes SubmitMessage also display the
            // returned message.
            DialogFormat = DialogFormat.Popup;
            base.AddParameter(file);
            base.AddParameter(error);
        }
    }
}
