using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandlerInterfaces.MessageBar;

namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
  /// <summary>
  /// Message is thrown when a parameter of a channel related parameter group exceeds
  /// the valid range.
  /// </summary>
  public class ErrorChannelRelatedParameters : BaseMessage
  {
    /// <summary>
    /// Determined parameter of the current channel related parameter group.
    /// </summary>
    /// <param name="parameter1">Name of the parameter which exceeds the valid range.</param>
    /// <param name="parameter2">Value of the parameter which exceeds the valid range.</param>
    /// <param name="moduleName">Name of the belonging module.</param>
    /// <param name="channelName">Name of the triggered channel.</param>
    /// <param name="constraint">Type/range of the valid parameter.</param>
    public ErrorChannelRelatedParameters(string parameter1, string parameter2, string channelName, string moduleName, string constraint)
      : base(Severity.Error)
    {
      // Message code 4 with an OK-only dialog, unlike the OKCancel module message with code 3.
      ModuleName = "Plugin";
      MainModuleNumber = 213;
      SubModuleNumber = 1;
      MessageCode = 4;
      DialogFormat = DialogFormat.OK;   //Message Available Button type
      // Order differs from the constructor's own signature only in naming: name, value, channel,
      // module, constraint, which is the order the message text is fed.
      AddParameter(parameter1);
      AddParameter(parameter2);
      AddParameter(channelName);
      AddParameter(moduleName);
      AddParameter(constraint);
    }
  }
}
