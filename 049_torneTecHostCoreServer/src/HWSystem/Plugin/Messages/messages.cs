using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
	/// <summary>
	/// Error raised with the DS number as its only message parameter, using code 1 in module 213/1.
	/// </summary>
	public class CorruptXmlFileFound : BaseMessage
	{
		public CorruptXmlFileFound(object DSNumber) : base(Severity.Error)
		{
			ModuleName = "Plugin";
			MainModuleNumber = 213;
			SubModuleNumber = 1;

			// Codes 1, 3 and 4 share module 213, submodule 1, so each message class needs its own
			// code to stay distinct.
			MessageCode = 1;

			DialogFormat = DialogFormat.OkOnly;

			AddParameter( DSNumber );
		}
	}

	/// <summary>
	/// this message link error and solution message, when errors occur in the module related parameters mapping rule fail checking
	/// </summary>
	public class ErrorModuleRelatedParameters : BaseMessage
	{
		public ErrorModuleRelatedParameters(string parameter1, string parameter2, string moduleName, string constraint)
			: base(Severity.Error)
		{
			ModuleName = "Plugin";
			MainModuleNumber = 213;
			SubModuleNumber = 1;

			MessageCode = 3;

			DialogFormat = DialogFormat.OkOnly;

			// The order of parameters fixes the placeholder positions in the message text, so do
			// not reorder them.
			AddParameter(parameter1);
			AddParameter(parameter2);
			AddParameter(moduleName);
			AddParameter(constraint);
		}
	}

	/// <summary>
	/// this message link error and solution message, when errors occur in the channel related parameters mapping rule fail checking
	/// </summary>
	public class ErrorChannelRelatedParameters : BaseMessage
	{
		public ErrorChannelRelatedParameters(string parameter1, string parameter2, string channelName, string moduleName, string constraint)
			: base(Severity.Error)
		{
			ModuleName = "Plugin";
			MainModuleNumber = 213;
			SubModuleNumber = 1;

			MessageCode = 4;

			// This is the only message here that offers abort, retry or ignore. The module-level
			// message is OK-only.
			DialogFormat = DialogFormat.AbortRetryIgnore;

			// The channel name comes before the module name, unlike ErrorModuleRelatedParameters,
			// which has no channel entry.
			AddParameter(parameter1);
			AddParameter(parameter2);
			AddParameter(channelName);
			AddParameter(moduleName);
			AddParameter(constraint);
		}
	}


}
