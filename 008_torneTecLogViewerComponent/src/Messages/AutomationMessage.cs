using MessageHandler = torneTec.Common.MessageHandler;

namespace torneTec.LogViewerComponent.Messages
{
	public class AutomationMessage : MessageHandler.BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the <see cref="AutomationMessage"/> class.
		/// </summary>
		/// <param name="parameter">The string parameter.</param>
        public AutomationMessage(string parameter) : base(MessageHandler.Severity.Error)
		{
			this.ModuleName = "LogViewer";
			this.MainModuleNumber = 2;
			this.SubModuleNumber = 321;
			this.MessageCode = 1;
			// OnlyEvents sends the message to the event list without opening a dialog, so script
			// logging never blocks on user input.
			this.DialogFormat = MessageHandler.DialogFormat.OnlyEvents;

			// The message text is the only parameter and fills the message template.
			AddParameter(parameter);
		}
	}
}
