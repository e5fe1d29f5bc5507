/*
 * Backstage page for opening work: a project and experiment, a backup, a document, an imported
 * experiment or the project management dialog. It has the same structure as the new page. A
 * BackstageWindowHelper around the Grid is the data context, calls UpdateControl to refresh
 * captions and enabled states, and raises key tips that map to the click handlers. Actions close
 * the backstage through the site set by SetSite, then pass control to the host application, the
 * project manager or a numbered command on BackstageWrapper.
 */
#region Using directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using torneTec.ConfigurationDesk.ViewManager.Properties;
using torneTec.Common.FrameComponent;
using System.Windows.Interop;

#endregion

namespace torneTec.ConfigurationDesk.ViewManager
{
  public partial class OpenBackstageWindow : UserControl, IBackstageWindow
  {
    private IBackstageWindowSite site = null;
    private IFrameComponentSite componentSite = null;
    private BackstageWindowHelper helper = null;

    /// <summary>
    /// As on the new page, the helper needs the Grid from the XAML and so is created after
    /// InitializeComponent.
    /// </summary>
    public OpenBackstageWindow(IFrameComponentSite componentSite)
    {
      InitializeComponent();
      this.componentSite = componentSite;
      helper = new BackstageWindowHelper(Grid);

      helper.UpdateControlsEvent += UpdateControl;
      helper.KeyTipPressed += KeyTipPressed;

      DataContext = helper;
    }
    

    public void SetSite(IBackstageWindowSite site)
    {
      this.site = site;
      // Help id 55190 is set on the site when it is attached.
      this.site.HelpID = 55190;
    }


    internal void StartupCompleted()
    {
      if(helper != null)
        helper.FinalizeInitialization();
    }


    private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      bool value = (bool)e.NewValue;
      helper.OnVisibleChanged(value);
    }

    /// <summary>
    /// Enabled states combine two sources with &amp;=. The backup button needs a nonzero
    /// CanExecuteLoadProjectAndExperimentFromBackup and command 40701 enabled. The manage button
    /// needs command 40701 and a nonzero CanExecuteManageProjects. For example, a manager result of
    /// 1 with 40701 disabled leaves the button disabled. Import follows command 40710 alone. The
    /// open captions are reset to the same resource texts on every refresh.
    /// </summary>
    private void UpdateControl()
    {
      torneTec.ProjectExperimentInternalLib5.IDSProjectManager6 projectManager = BackstageViewStartPageData.Instance.ProjectManager;
      this.buttonOpenBackup.IsEnabled = (projectManager.CanExecuteLoadProjectAndExperimentFromBackup() != 0);
      this.buttonOpenBackup.IsEnabled &= BackstageWrapper.Instance.GetIsEnabledForCommand(40701);

      this.buttonImportExperiment.IsEnabled = BackstageWrapper.Instance.GetIsEnabledForCommand(40710);

      this.buttonOpenProjectExperiment.Text = Properties.Resources.OpenProjectExperimentButton;
      this.textBoxOpenProjectExperimentCaption.Text = Properties.Resources.OpenProjectExperimentCaption;
      this.textBoxOpenProjectExperimentDescription.Text = Properties.Resources.OpenProjectExperimentDescription;
      bool enabled = BackstageWrapper.Instance.GetIsEnabledForCommand(40701);
      this.buttonOpenProjectExperiment.IsEnabled = enabled;
      this.buttonManagerProjects.IsEnabled = enabled;
      this.buttonManagerProjects.IsEnabled &= (projectManager.CanExecuteManageProjects() != 0);
    }


    /// <summary>
    /// Key tips call the click handlers directly with null arguments; the backup and manage tips
    /// check their button's IsEnabled state first.
    /// </summary>
    private void KeyTipPressed(System.Windows.Input.Key key)
    {
      switch (key)
      {
        ///////////////////////////////////////////////////////////
        // Actions                                               //
        ///////////////////////////////////////////////////////////
        case Key.P: OpenProjectExperiment_Click(null, null); break;
        case Key.D: ImportProjectToDatabase_Click(null, null); break;
        case Key.B: if (this.buttonOpenBackup.IsEnabled) OpenBackup_Click(null, null); break;
        case Key.F: OpenDocument_Click(null, null); break;
        case Key.I: ImportExperiment_Click(null, null); break;
        case Key.M: if (this.buttonManagerProjects.IsEnabled) ManageProjects_Click(null, null); break;
      }
    }


    /// <summary>
    /// Branches on the button caption: the open project text runs command 40701 and any other
    /// caption runs 40733, and both paths close the backstage first.
    /// </summary>
    private void OpenProjectExperiment_Click(object sender, RoutedEventArgs e)
    {
      if (this.buttonOpenProjectExperiment.Text == Properties.Resources.OpenProjectExperimentButton)
      {
        site.CloseBackstage();
        BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40701, -1);
      }
      else
      {
        site.CloseBackstage();
        BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40733, -1);
      }
    }


    /// <summary>
    /// The component site from the constructor leads to the host application's document commands,
    /// so documents open there rather than through BackstageWrapper.
    /// </summary>
    private void OpenDocument_Click(object sender, RoutedEventArgs e)
    {
      this.site.CloseBackstage();
      this.componentSite.Application.DocumentCommands.Open();
    }

    /// <summary>
    /// The interactive backup load starts only after the backstage has been closed.
    /// </summary>
    private void OpenBackup_Click(object sender, RoutedEventArgs e)
    {
      site.CloseBackstage();
      BackstageViewStartPageData.Instance.ProjectManager.LoadProjectAndExperimentFromBackupInteractive();
    }

    private void ManageProjects_Click(object sender, RoutedEventArgs e)
    {
      site.CloseBackstage();
      BackstageViewStartPageData.Instance.ProjectManager.ManageProjectsInteractive();
    }

    private void ImportProjectToDatabase_Click(object sender, RoutedEventArgs e)
    {
      site.CloseBackstage();
    }

    private void ImportExperiment_Click(object sender, RoutedEventArgs e)
    {
      site.CloseBackstage();
      BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40710, -1);
    }

    /// <summary>
    /// When command 40733 is disabled, the backstage stays open, but
    /// ExecuteProjectApplicationCommand is still called.
    /// </summary>
    private void OpenDatabase_Click(object sender, RoutedEventArgs e)
    {
      // Only close the Backstage if the command is actually executable, it's not possible to cancel the import in LoadProjectAndExperimentFromDatabase() because it opens modal dialogs.
      if (BackstageWrapper.Instance.GetIsEnabledForCommand(40733))
      {
        site.CloseBackstage();
      }
      BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40733, -1);
    }



    private void UserControl_PreviewKeyUpOrDown(object sender, KeyEventArgs e)
    {
      helper.OnPreviewKeyUpOrDown(e);
    }

    private void UserControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      helper.ResetKeyTipVisibility();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      // Set initial focus to the first button in Backstage view unless there's another control
      // that wants focus. This must not be called earlier because buttons are not focusable unless
      // the control is completely loaded.
      buttonOpenProjectExperiment.SetDefaultFocus();
    }
  }
}
