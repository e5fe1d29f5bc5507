using torneTec.Common.MessageHandler;

namespace torneTec.ConfigurationDesk.HCSAccess.Messages
{
	/// <summary>
	/// Warning message if a problem occurred that its cause could not be determined/asserted. 
	/// </summary>
	public class WorkingViewRenamedFailedUnspecifiedError : BaseMessage
	{
		/// <summary>
		/// Constructor with the MessageParameters
		/// </summary>
		public WorkingViewRenamedFailedUnspecifiedError(string NewName, string OldName): base(Severity.Warning)
		{
			// Code 1003 within module 201, sub-module 9 marks a rename that failed for an
			// undetermined cause.
			ModuleName = "ConfigurationManager";
			MainModuleNumber = 201;
			SubModuleNumber = 9;
			MessageCode = 1003; 
			DialogFormat = DialogFormat.Cancel;
            // Positional parameters: the new name first, then the old one.
            AddParameter(NewName);
            AddParameter(OldName);
		}
	}
}
