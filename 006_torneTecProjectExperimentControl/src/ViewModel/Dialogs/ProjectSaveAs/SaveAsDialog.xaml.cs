namespace torneTec.ProjectExperimentControls.ViewModel.Dialogs.ProjectSaveAs
{
  using System.Windows;
  using System.Windows.Interop;
  using torneTec.Common.HelpAccess;
  using torneTec.ProjectExperimentControls.ViewModel.Dialogs.ProjectSaveAs.ViewModel;

  public partial class SaveAsDialog : DialogBase
  {
    /// <summary>
    /// The help manager
    /// </summary>
    private IHelpManager helpManager;

    /// <summary>
    /// The help id
    /// </summary>
    private int helpId = 2616;

    /// <summary>
    /// Initializes a new instance of the <see cref="SaveAsDialog"/> class.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    public SaveAsDialog(SaveAsProjectViewModel viewModel)
    {
      this.InitializeComponent();
      this.DataContext = viewModel;
      viewModel.ErrorStateChanged += this.ViewModelOnErrorStateChanged;
    }

    /// <summary>
    /// Called when the view mode error state has been changed.
    /// </summary>
    private void ViewModelOnErrorStateChanged()
    {
      // Adjust minimum height to actual height to prevent the size reverting to its minimum size.
      this.MinHeight = this.ActualHeight;
    }

    /// <summary>
    /// handler to display the help
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event args</param>
    private void ButtonHelpClick(object sender, RoutedEventArgs e)
    {
      // helpId is the context id passed to the help manager.
      this.DisplayHelp(this.helpId);
    }

    /// <summary>
    /// The on manage root directories button click action handler
    /// </summary>
    /// <param name="sender">Button instance</param>
    /// <param name="e">event</param>
    private void ManageRootDirsClick(object sender, RoutedEventArgs e)
    {
      // Passes this dialog's native window handle to the view model. The null-conditional call
      // does nothing when DataContext is not a SaveAsProjectViewModel.
      WindowInteropHelper windowHandle = new WindowInteropHelper(this);

      (this.DataContext as SaveAsProjectViewModel)?.ManageRootDirs(windowHandle.Handle);
    }

    /// <summary>
    /// The on OK button click action handler
    /// </summary>
    /// <param name="sender">Button instance</param>
    /// <param name="e">event</param>
    private void ButtonOkClick(object sender, RoutedEventArgs e)
    {
      SaveAsProjectViewModel viewModel = this.DataContext as SaveAsProjectViewModel;

      if (viewModel != null)
      {
        // Validation is re-run before the flags are read. If the name or the root is invalid, the
        // dialog stays open and no result is set.
        viewModel.Refresh(null);

        if (viewModel.IsValidName && viewModel.IsValidRoot)
        {
          // Setting DialogResult already closes a modal dialog.
          this.DialogResult = true;
          this.Close();
        }
      }
    }

    /// <summary>
    /// The on cancel button click action handler
    /// </summary>
    /// <param name="sender">Button instance</param>
    /// <param name="e">event</param>
    private void ButtonCancelClick(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
      this.Close();
    }

    /// <summary>
    /// Display the help for the specified id
    /// </summary>
    /// <param name="id">The help id</param>
    private void DisplayHelp(int id)
    {
      this.HelpManager?.DisplayHelp(string.Empty, id, HelpCommands.Context, 0);
    }

    /// <summary>
    /// Gets or sets the help manager.
    /// </summary>
    /// <value>
    /// The help manager.
    /// </value>
    public IHelpManager HelpManager
    {
      get
      {
        // The help manager is resolved on first use and cached. If the lookup yields null, it is
        // repeated on the next access and DisplayHelp does nothing.
        return this.helpManager ?? (this.helpManager = Common.Types.Utilities.ServiceAccess.GetService<IHelpManager>());
      }

      set
      {
        this.helpManager = value;
      }
    }
  }
}
