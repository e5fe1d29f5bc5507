/*
 * Defines three error messages for the "Plugin" module, all under main module 0xD5 and submodule
 * 1, with message codes 1, 3 and 4. Each constructor sets the severity to Error and a dialog
 * format, then adds its arguments as message parameters in the order they are declared.
 */
using System;
using torneTec.Common.MessageHandler;
using torneTec.HostCoreServer;

namespace torneTec.HostCoreServer.HWSystem.Plugin.Messages
{
  public class CorruptXmlFileFound : BaseMessage
  {
    ///<summary>
    ///Creates a corrupt xml file found message
    ///</summary>
    public CorruptXmlFileFound(Object DSNumber) :
      base(Severity.Error)
    {
      ModuleName = "Plugin";
      MainModuleNumber = 0xD5;
      SubModuleNumber = 1;
      MessageCode = 1;
      // Shows title, description, an additional button and additional text; the channel message
      // below uses the plain message format instead.
      DialogFormat = DialogFormat.Title | DialogFormat.Description | DialogFormat.AdditionalButton | DialogFormat.AdditionalText;
      AddParameter(DSNumber);
    }
  }

  public class ErrorModuleRelatedParameters : BaseMessage
  {
    ///<summary>
    ///Creates an error module related parameters message
    ///</summary>
    public ErrorModuleRelatedParameters(string parameter1, string parameter2, string moduleName, string constraint) : base(Severity.Error)
    {
      ModuleName = "Plugin";
      MainModuleNumber = 0xD5;
      SubModuleNumber = 1;
      MessageCode = 3;
      DialogFormat = DialogFormat.Title | DialogFormat.Description | DialogFormat.AdditionalButton | DialogFormat.AdditionalText;
      // The two parameter names come first, then the module name, then the constraint text.
      AddParameter(parameter1);
      AddParameter(parameter2);
      AddParameter(moduleName);
      AddParameter(constraint);
    }
  }

  public class ErrorChannelRelatedParameters : BaseMessage
  {
    ///<summary>
    ///Creates an error channel related parameters message
    ///</summary>
    public ErrorChannelRelatedParameters(string parameter1, string parameter2, string channelName, string moduleName, string constraint) : base(Severity.Error)
    {
      ModuleName = "Plugin";
      MainModuleNumber = 0xD5;
      SubModuleNumber = 1;
      MessageCode = 4;
      DialogFormat = DialogFormat.Message;
      // Same order as the module message, with the channel name added before the module name.
      AddParameter(parameter1);
      AddParameter(parameter2);
      AddParameter(channelName);
      AddParameter(moduleName);
      AddParameter(constraint);
    }
  }
}
