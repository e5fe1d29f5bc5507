using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer
{
  /// <summary>
  /// POC specific message. Represents the corresponding C++ base message.
  /// </summary>
  public class GenericMessage : BaseMessage
  {
    public GenericMessage() : base(Severity.Info)
    {
    }
  }
  /// <summary>
  /// Represents a factory for POC specific messages.
  /// </summary>
  public class Messages
  {
    /// <summary>
    /// Every message from this factory carries this module name and the 141/1 module numbers.
    /// </summary>
    private static string moduleName = "torneTec.HostCoreServer";

    private static int mainModuleNumber = 141;
    private static int subModuleNumber = 1;

    private static DialogFormat defaultDialog = DialogFormat.OK;
    /// <summary>
    /// Factory method that creates a <see cref="GenericMessage">GenericMessage</see> on the heap.
    /// Assigns the pre-defined information MessagesModuleName, MessagesMainModuleNumber,
    /// MessagesSubModuleNumber and MessagesDefaultDialog to the message. Adds the parameters
    /// passed to the method to the given message.
    /// </summary>
    /// <param name="messageCode">Message code as defined in <see cref="MessageCode">MessageCode</see> enumeration.</param>
    /// <param name="severity">Severity as defined in the <see cref="Severity">Severity</see> enumeration.</param>
    /// <param name="args">Arguments as defined in the passed in message code.</param>
    /// <returns>The message object.</returns>
    public static GenericMessage Create(MessageCode messageCode, Severity severity, params object[] args)
    {
      // Uses the General dialog format unless the caller gives another.
      return Create(messageCode, severity, defaultDialog, args);
    }

    /// <summary>
    /// Factory method that creates a <see cref="GenericMessage">GenericMessage</see> on the heap.
    /// Assigns the pre-defined information MessagesModuleName, MessagesMainModuleNumber,
    /// MessagesSubModuleNumber and MessagesDefaultDialog to the message. Calls SetDialogFormat 
    /// to apply the passed in settings. Adds the parameters passed to the method to the
    /// given message.
    /// </summary>
    /// <param name="messageCode">Message code as defined in <see cref="MessageCode">MessageCode</see> enumeration.</param>
    /// <param name="severity">Severity as defined in the <see cref="Severity">Severity</see> enumeration.</param>
    /// <param name="dialogFormat">Dialog format flags as defined in the <see cref="DialogFormat">DialogFormat</see> enumeration.</param>
    /// <param name="args">Arguments as defined in the passed in message code.</param>
    /// <returns>The message object.</returns>
    public static GenericMessage Create(MessageCode messageCode, Severity severity, DialogFormat dialogFormat,
      params object[] args)
    {
      GenericMessage msg = new GenericMessage();

      msg.ModuleName = moduleName;
      msg.MainModuleNumber = mainModuleNumber;
      msg.SubModuleNumber = subModuleNumber;
      msg.MessageCode = (int)messageCode;
      msg.Severity = severity;
      msg.DialogFormat = dialogFormat;
      // Arguments are added in order; a null array adds none, while a single null argument becomes
      // one null parameter.
      if (args != null)
      {
        for (int idx = 0; idx < args.Length; idx++)
        {
          msg.AddParameter(args[idx]);
        }
      }

      return msg;
    }
  }
}
