/*
 * Runs the save-as backstage page: the save-as, backup and export buttons close the backstage,
 * then start their operation. A BackstageWindowHelper set as DataContext refreshes the page when
 * it becomes visible and about once a second while it is shown. Each refresh calls UpdateControl,
 * which enables the buttons from the project manager's checks and the command states. Key tips B,
 * E, D and P call the same click handlers.
 */
using torneTec.Common.FrameComponent;
using torneTec.ProjectApplicationLib;
using torneTec.ProjectExperimentInternalLib5;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace torneTec.ConfigurationDesk.ViewManager
{
  public partial class SaveAsBackstageWindow : UserControl, IBackstageWindow
  {
    private IBackstageWindowSite site;
    private IFrameComponentSite componentSite;
    private BackstageWindowHelper helper;

    public SaveAsBackstageWindow(IFrameComponentSite componentSite)
    {
      this.InitializeComponent();
      this.componentSite = componentSite;
      this.helper = new BackstageWindowHelper(this.Grid);
      // The helper's refresh reaches this page's buttons through this subscription.
      this.helper.UpdateControlsEvent += new UpdateControlsDelegate(this.UpdateControl);
      this.helper.KeyTipPressed += new KeyTipPressedDelegate(this.KeyTipPressed);
      this.DataContext = (object) this.helper;
    }

    public void SetSite(IBackstageWindowSite site)
    {
      this.site = site;
      this.site.HelpID = 55191;
    }

    internal void StartupCompleted()
    {
      if (this.helper == null)
        return;
      this.helper.FinalizeInitialization();
    }

    private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) => this.helper.OnVisibleChanged((bool) e.NewValue);

    private void UpdateControl()
    {
      IDSProjectManager6 projectManager = BackstageViewStartPageData.Instance.ProjectManager;
      IDSPAProject activePaProject = BackstageViewStartPageData.Instance.ApplicationManager.GetActivePAProject();
      // Backup and save-as need both the project manager's check (nonzero means allowed) and
      // command 40702 to be enabled; the &= keeps a false from either one.
      this.buttonBackupProject.IsEnabled = projectManager.CanExecuteBackupProject() != 0;
      this.buttonBackupProject.IsEnabled &= BackstageWrapper.Instance.GetIsEnabledForCommand(40702);
      this.buttonProjectAs.IsEnabled = projectManager.CanExecuteSaveProjectAs() != 0;
      this.buttonProjectAs.IsEnabled &= BackstageWrapper.Instance.GetIsEnabledForCommand(40702);
      // Export starts from its command state. An active application then enables it, a null
      // application returns and keeps the command state, and a COMException from the query
      // disables it.
      this.buttonExportExperiment.IsEnabled = BackstageWrapper.Instance.GetIsEnabledForCommand(40713);
      try
      {
        if (activePaProject.GetActiveApplication() == null)
          return;
        this.buttonExportExperiment.IsEnabled = true;
      }
      catch (COMException)
      {
        this.buttonExportExperiment.IsEnabled = false;
      }
    }

    private void KeyTipPressed(Key key)
    {
      switch (key)
      {
        case Key.B:
          // The click handlers ignore their arguments, so the key tips pass null.
          this.BackupProject_Click(null, null);
          break;
        case Key.E:
          this.ExportExperiment_Click(null, null);
          break;
        case Key.D:
          this.SubmitDatabase_Click(null, null);
          break;
        case Key.P:
          this.ProjectAs_Click(null, null);
          break;
      }
    }

    private void ProjectAs_Click(object sender, RoutedEventArgs e)
    {
      // The backstage closes before the interactive save-as starts; the backup and export handlers
      // below do the same.
      this.site.CloseBackstage();
      BackstageViewStartPageData.Instance.ProjectManager.SaveProjectAsInteractive();
    }

    private void BackupProject_Click(object sender, RoutedEventArgs e)
    {
      this.site.CloseBackstage();
      BackstageViewStartPageData.Instance.ProjectManager.BackupProjectInteractive();
    }

    private void ExportExperiment_Click(object sender, RoutedEventArgs e)
    {
      this.site.CloseBackstage();
      BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40713, -1);
    }

    private void SubmitDatabase_Click(object sender, RoutedEventArgs e)
    {
    }

    private void UserControl_PreviewKeyUpOrDown(object sender, KeyEventArgs e) => this.helper.OnPreviewKeyUpOrDown(e);

    private void UserControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) => this.helper.ResetKeyTipVisibility();

    /// <summary>
    /// Puts the initial focus on the save-as button when the page loads.
    /// </summary>
    private void UserControl_Loaded(object sender, RoutedEventArgs e) => this.buttonProjectAs.SetDefaultFocus();
  }
}
