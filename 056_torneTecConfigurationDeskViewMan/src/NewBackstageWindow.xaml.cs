/*
 * Backstage page with one action: create a project and experiment, or only an experiment when a
 * project is already active. A BackstageWindowHelper built around the Grid drives the page. It
 * serves as the data context, calls UpdateControl when the controls need refreshing and reports
 * key tips, while this control forwards visibility, key and focus events to it. SetSite must run
 * before any action, because clicks close the backstage through that site. StartupCompleted lets
 * the helper finish its own setup.
 */
#region Using directives

using torneTec.Common.FrameComponent;
using torneTec.ConfigurationDesk.ViewManager.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#endregion

namespace torneTec.ConfigurationDesk.ViewManager
{
  public partial class NewBackstageWindow : UserControl, IBackstageWindow
  {
    private IBackstageWindowSite site = null;
    private IFrameComponentSite componentSite = null;
    private BackstageWindowHelper helper = null;



    /// <summary>
    /// The helper needs the Grid element from the XAML, so it can only be created after
    /// InitializeComponent.
    /// </summary>
    public NewBackstageWindow(IFrameComponentSite componentSite)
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
      // Help id 55193 is pushed to the site as soon as it is attached; the open page uses 55190.
      this.site.HelpID = 55193;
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
    /// Captions depend on whether the project manager reports an active project: with none, the new
    /// project and experiment texts are shown; otherwise the new experiment texts. In both cases
    /// the button's enabled state follows command 40701.
    /// </summary>
    private void UpdateControl()
    {
      torneTec.ProjectExperimentInternalLib5.IDSProject project = BackstageViewStartPageData.Instance.ProjectManager.GetActiveProject();
      if (project == null)
      {
        this.buttonProjectExperiment.Text = Properties.Resources.NewProjectExperimentButton;
        this.textBlockNewProjectExperimentCaption.Text = Properties.Resources.NewProjectExperimentCaption;
        this.textBlockNewProjectExperimentDescription.Text = Properties.Resources.NewProjectExperimentDescription;
      }
      else
      {
        this.buttonProjectExperiment.Text = Properties.Resources.NewExperimentButton;
        this.textBlockNewProjectExperimentCaption.Text = Properties.Resources.NewExperimentCaption;
        this.textBlockNewProjectExperimentDescription.Text = Properties.Resources.NewExperimentDescription;
      }
      this.buttonProjectExperiment.IsEnabled = BackstageWrapper.Instance.GetIsEnabledForCommand(40701);
    }


    /// <summary>
    /// Key tip P runs the button's click handler directly, passing null sender and args, which the
    /// handler does not use.
    /// </summary>
    private void KeyTipPressed(System.Windows.Input.Key key)
    {
      switch (key)
      {
        ///////////////////////////////////////////////////////////
        // Actions                                               //
        ///////////////////////////////////////////////////////////
        case Key.P: NewProjectExperiment_Click(null, null); break;
      }
    }


    private void NewProjectExperiment_Click(object sender, RoutedEventArgs e)
    {
      site.CloseBackstage();
      BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40700, -1);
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
      buttonProjectExperiment.SetDefaultFocus();
    }
  }
}
