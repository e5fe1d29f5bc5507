namespace torneTec.ProjectExperimentControls.ViewModel.Dialogs
{
  using torneTec.ProjectExperimentControls.Properties;
  using System;

  /// <summary>
  /// Message dialog class with specified content and layout.
  /// </summary>
  public class IDS_PROJECTSAVEASFAILED : Common.MessageHandler.BaseMessage
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="IDS_PROJECTSAVEASFAILED"/> class.
    /// </summary>
    public IDS_PROJECTSAVEASFAILED(String param1)
    : base(Common.MessageHandler.Severity.Warning)
    {
      // The module name, module numbers and message code together identify this warning, and
      // param1 is its only parameter.
      this.ModuleName = Resource.ProjectManager;
      this.MainModuleNumber = 42;
      this.SubModuleNumber = 1;
      this.MessageCode = 195;
      this.DialogFormat = Common.MessageHandler.DialogFormat.Standard;
      this.AddParameter(param1);
    }
  }
}
