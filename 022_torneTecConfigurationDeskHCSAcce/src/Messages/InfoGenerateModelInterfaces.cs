using torneTec.Common.MessageHandler;

namespace torneTec.ConfigurationDesk.HCSAccess.Messages
{
	/// <summary>
	/// Information message if models interfaces have been generated.
	/// </summary>
	public class InfoGenerateModelInterfaces : BaseMessage
	{
		/// <summary>
		/// Constructor 
		/// </summary>
		public InfoGenerateModelInterfaces():base(Severity.Info)
		{
			// Module and code numbers together identify this message; code 1 is the info entry of
			// sub-module 9.
			ModuleName = "ConfigurationManager";
			MainModuleNumber = 201;
			SubModuleNumber = 9;
			MessageCode = 1; 
			// Offered as OK or Cancel, so the caller can act on the user's choice.
			DialogFormat = DialogFormat.OKCancel;		
		}
	}
}
