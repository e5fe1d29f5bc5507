/*
 * Defines the messages HCSProvider reports through MessageWrapper, each a BaseMessage subclass
 * whose constructor fixes its severity, module identity, code and dialog format. Info_StartingCore
 * opens the context around starting the core, Error_StartingCoreFailed is submitted when that
 * start throws, and the two license messages are sent from the license event handler.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.ConfigurationDesk.HcsProvider.Messages
{
  /// <summary>
  /// StartingCore
  /// </summary>
  public class Info_StartingCore : BaseMessage
  {
    /// <summary>
    /// constructor
    /// </summary>
    public Info_StartingCore()
      : base(Severity.Information)
    {
      // This identity matches HCSProvider's ModuleName, MainModuleNumber and SubModuleNumber (0x08
      // is 8), so changing one side alone splits the same module into two identities.
      ModuleName = "Configuration Manager";
      MainModuleNumber = 201;
      SubModuleNumber = 8;
      // Codes 1 to 6 each appear once in this file, which keeps every message distinct within
      // module 201/8; a new message needs an unused code.
      MessageCode = 1;
      DialogFormat = DialogFormat.CancelIgnoreWarningProposalText;
    }
  }
  /// <summary>
  /// StartingCore
  /// </summary>
  public class Error_StartingCoreFailed : BaseMessage
  {
    /// <summary>
    /// constructor
    /// </summary>
    public Error_StartingCoreFailed()
      : base(Severity.Fatal)
    {
      ModuleName = "Configuration Manager";
      MainModuleNumber = 201;
      SubModuleNumber = 8;
      MessageCode = 2;
      // Fatal with only an OK button, because HCSProvider rethrows the startup exception right
      // after submitting this.
      DialogFormat = DialogFormat.ShowOnlyButtonOk;
    }
  }
  /// <summary>
  /// LicenseErrorMessages
  /// </summary>
  public class Warning_NoLicenseDefinedForThisAction : BaseMessage
  {
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="menutext"></param>
    public Warning_NoLicenseDefinedForThisAction(string menutext)
      : base(Severity.Warning)
    {
      ModuleName = "Configuration Manager";
      MainModuleNumber = 201;
      SubModuleNumber = 8;
      MessageCode = 3;
      DialogFormat = DialogFormat.Yes_No_DoNotCareAboutWarnings_and_HintAboutDisablingTheseWarnings;
      // The text comes from LicenseMessageEventArgs.MenuText and is added as the message's only
      // parameter.
      this.AddParameter(menutext);
    }
  }
  /// <summary>
  /// LicenseErrorMessages
  /// </summary>
  public class Error_NoConfigurationLicenseAvailable : BaseMessage
  {
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="menutext"></param>
    public Error_NoConfigurationLicenseAvailable(string menutext)
      : base(Severity.Error)
    {
      ModuleName = "Configuration Manager";
      MainModuleNumber = 201;
      SubModuleNumber = 8;
      MessageCode = 4;
      DialogFormat = DialogFormat.ShowOnlyButtonOk;
      this.AddParameter(menutext);
    }
  }
  /// <summary>
  /// LicenseErrorMessages
  /// </summary>
  public class Error_NoImplementationLicenseAvailable : BaseMessage
  {
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="menutext"></param>
    public Error_NoImplementationLicenseAvailable(object menutext)
      : base(Severity.Error)
    {
      ModuleName = "Configuration Manager";
      MainModuleNumber = 201;
      SubModuleNumber = 8;
      MessageCode = 5;
      DialogFormat = DialogFormat.ShowOnlyButtonOk;
      // Unlike code 4, this constructor takes an object, not a string, as its parameter.
      this.AddParameter(menutext);
    }
  }
  /// <summary>
  /// LicenseErrorMessages
  /// </summary>
  public class Error_CommonLicenseErrorMessage : BaseMessage
  {
    /// <summary>
    /// constructor
    /// </summary>
    public Error_CommonLicenseErrorMessage()
      : base(Severity.Error)
    {
      ModuleName = "Configuration Manager";
      MainModuleNumber = 201;
      SubModuleNumber = 8;
      MessageCode = 6;
      // Has no parameter, so it stays usable for every license request other than
      // NoLicenseDefined, including unknown request values that reach the default case.
      DialogFormat = DialogFormat.ShowOnlyButtonOk;
    }
  }
}
