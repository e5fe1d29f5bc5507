using torneTec.Common.MessageHandler;

namespace torneTec.ConfigurationDesk.HCSAccess.Messages
{
	/// <summary>
	/// Message when working view is renamed with a modified name.
	/// </summary>
	public class WorkingViewRenamedNameModifiedGeneral : BaseMessage
	{
		/// <summary>
		/// Constructor with the MessageParameters
		/// </summary>
		public WorkingViewRenamedNameModifiedGeneral(string NewName, string OldName, string Modified): base(Severity.Warning)
		{
			// Shares module 201 and sub-module 9 with the other working view messages; code 1001
			// tells it apart.
			ModuleName = "ConfigurationManager";
			MainModuleNumber = 201;
			SubModuleNumber = 9;
			MessageCode = 1001; 
			DialogFormat = DialogFormat.Cancel;

			// Parameters are positional; the order new, old, modified name must match the message
			// text.
			AddParameter(NewName);
            AddParameter(OldName);
            AddParameter(Modified);
		}
	}
}
