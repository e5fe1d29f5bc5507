/*
 * Defines three warning messages for plugin module 213, submodule 1, told apart by message codes
 * 1, 3 and 4. The corrupt-XML and module-parameter messages go to the error log, while the
 * channel-parameter message is shown as a dialog. Each constructor adds its arguments as message
 * parameters in the order it receives them.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
	public class CorruptXmlFileFound : BaseMessage
	{
		public CorruptXmlFileFound(object DSNumber)
			: base(Severity.warning)
		{
			base.ModuleName = "Plugin";
			base.MainModuleNumber = 213;
			base.SubModuleNumber = 1;
			base.MessageCode = 1;
			base.DialogFormat = DialogFormat.ErrorLog;
			// The DS number is the only parameter and is stored as the object passed in.
			AddParameter(DSNumber);
		}
	}

	public class ErrorModuleRelatedParameters : BaseMessage
	{
		public ErrorModuleRelatedParameters(string parameter1, string parameter2, string moduleName, string constraint)
			: base(Severity.warning)
		{
			base.ModuleName = "Plugin";
			base.MainModuleNumber = 213;
			base.SubModuleNumber = 1;
			base.MessageCode = 3;
			base.DialogFormat = DialogFormat.ErrorLog;
			AddParameter(parameter1);
			AddParameter(parameter2);
			AddParameter(moduleName);
			AddParameter(constraint);
		}
	}

	public class ErrorChannelRelatedParameters : BaseMessage
	{
		public ErrorChannelRelatedParameters(string parameter1, string parameter2, string channelName, string moduleName, string constraint)
			: base(Severity.warning)
		{
			base.ModuleName = "Plugin";
			base.MainModuleNumber = 213;
			base.SubModuleNumber = 1;
			base.MessageCode = 4;
			// This is the one message in this file shown as a dialog rather than written to the
			// error log.
			base.DialogFormat = DialogFormat.Dialog;
			AddParameter(parameter1);
			AddParameter(parameter2);
			AddParameter(channelName);
			AddParameter(moduleName);
			AddParameter(constraint);
		}
	}
}
