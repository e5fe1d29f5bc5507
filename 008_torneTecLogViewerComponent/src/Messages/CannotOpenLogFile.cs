/*
 * Builds an error message, shown with an OK button, that carries a file path and an error text as
 * parameters.
 */
using MessageHandler = torneTec.Common.MessageHandler;

namespace torneTec.LogViewerComponent.Messages
{
	public class CannotOpenLogFile : MessageHandler.BaseMessage
	{
		public CannotOpenLogFile(
			string filePath,
			string errorMessage
				) : base(MessageHandler.Severity.Error)
		{
			this.ModuleName = "LogViewer";
			this.MainModuleNumber = 2;
			this.SubModuleNumber = 321;
			// Module numbers match AutomationMessage, so code 2 tells the two apart.
			this.MessageCode = 2;
			this.DialogFormat = MessageHandler.DialogFormat.OkButton;

			AddParameter(filePath);
			AddParameter(errorMessage);
		}
	}
}
