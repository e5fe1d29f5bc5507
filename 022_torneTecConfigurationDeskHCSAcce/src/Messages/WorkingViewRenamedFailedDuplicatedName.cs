using torneTec.Common.MessageHandler;

namespace torneTec.ConfigurationDesk.HCSAccess.Messages
{
	/// <summary>
	/// Message when a duplicated name is given to the working view rename operation.
	/// </summary>
	public class WorkingViewRenamedFailedDuplicatedName : BaseMessage
	{
		/// <summary>
		/// Constructor with the MessageParameters
		/// </summary>
		public WorkingViewRenamedFailedDuplicatedName(string NewName, string OldName): base(Severity.Warning)
		{
			// Code 1002 within module 201, sub-module 9 marks a rename refused for a duplicate
			// name.
			ModuleName = "ConfigurationManager";
			MainModuleNumber = 201;
			SubModuleNumber = 9;
			MessageCode = 1002; 
			DialogFormat = DialogFormat.Cancel;
            // Positional parameters: the new name first, then the old one.
            AddParameter(NewName);
            AddParameter(OldName);
		}
	}
}
