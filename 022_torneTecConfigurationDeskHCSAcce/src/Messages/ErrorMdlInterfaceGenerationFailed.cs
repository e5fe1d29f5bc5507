using torneTec.Common.MessageHandler;

namespace torneTec.ConfigurationDesk.HCSAccess.Messages
{
	/// <summary>
	/// Warning message when model interface generatino aborted.
	/// </summary>
	public class ErrorMdlInterfaceGenerationFailed : BaseMessage
	{
		/// <summary>
		/// Constructor 
		/// </summary>
		public ErrorMdlInterfaceGenerationFailed():base(Severity.Warning)
		{
			// Code 1004 within module 201, sub-module 9, issued with Warning severity despite the
			// class name.
			ModuleName = "ConfigurationManager";
			MainModuleNumber = 201;
			SubModuleNumber = 9;
			MessageCode = 1004; 
			// Only Cancel is offered, so the user can just dismiss the notice.
			DialogFormat = DialogFormat.Cancel;		
		}
	}
}
