/*
 * Shows recently used projects in a data grid bound to the shared start-page data, restoring
 * column order and visibility from settings and saving them again when that data uninitializes. An
 * entry opened by click, Enter or context menu closes the backstage when the open command is
 * enabled, then runs that command with the entry's index. A recent-file list is rebuilt from the
 * component site whenever its files change, and spin controls write list sizes back. The size,
 * sorting and removal handlers act only after StartupCompleted.
 */
using torneTec.Common.FrameComponent;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.GUIDataStructures;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;

namespace torneTec.ConfigurationDesk.ViewManager
{
  public partial class RecentlyUsedBackstageWindow : UserControl, IBackstageWindow
  {
    /// <summary>
    /// These are the settings section, setting names and column indices of the saved grid layout;
    /// the constructor and Instance_UninitializeObject use the same literal values. The c_visMenu
    /// indices are the positions of the path, opened and modified items in the header menu's column
    /// submenu.
    /// </summary>
    private const string c_BackstageViewRecentSection = "BackstageViews/Recent";
    private const int c_IconColumnIndex = 0;
    private const string c_ProjectNamePositionName = "ProjectNamePosition";
    private const int c_ProjectNameColumnIndex = 1;
    private const string c_ApplicationNamePositionName = "ApplicationNamePosition";
    private const int c_ApplicationNameColumnIndex = 2;
    private const string c_PathPositionName = "PathPosition";
    private const int c_ProjectPathColumnIndex = 3;
    private const string c_PathColumnVisibleName = "PathColumnVisible";
    private const string c_OpenedPositionName = "OpenedPosition";
    private const int c_ProjectLastOpenedColumnIndex = 4;
    private const string c_OpenedColumnVisibleName = "OpenedColumnVisible";
    private const string c_ModifiedPositionName = "ModifiedPosition";
    private const int c_ProjectModifiedColumnIndex = 5;
    private const string c_ModifiedColumnVisibleName = "ModifiedColumnVisible";
    private const int c_visMenuPathIndex = 0;
    private const int c_visMenuOpenIndex = 1;
    private const int c_visMenuModifiedIndex = 2;
    private IBackstageWindowSite site;
    private IFrameComponentSite componentSite;
    private BackstageWindowHelper helper;
    private RecentListHelper recentListHelper;
    /// <summary>
    /// False until StartupCompleted and again after the shared data uninitializes. The removal,
    /// spin and sorting handlers do nothing while it is false.
    /// </summary>
    private bool initialized;
    private RecentFileCollection recentFiles = new RecentFileCollection();

    public RecentlyUsedBackstageWindow(IFrameComponentSite componentSite)
    {
      this.InitializeComponent();
      this.componentSite = componentSite;
      this.componentSite.Disconnect += new EventHandler<EventArgs>(this.ComponentSite_Disconnect);
      this.helper = new BackstageWindowHelper(this.Grid);
      this.helper.KeyTipPressed += new KeyTipPressedDelegate(this.KeyTipPressed);
      this.DataContext = (object) this.helper;
      this.recentListHelper = new RecentListHelper(this.dataGridProjectExperiment);
      this.componentSite.Application.DocumentCommands.RecentFilesChanged += new EventHandler<EventArgs>(this.DocumentCommands_RecentFilesChanged);
      this.dataGridProjectExperiment.ItemsSource = (IEnumerable) BackstageViewStartPageData.Instance.RecentProjectExperimentCollection;
      // Sorting is routed through the shared data: DataGridProjectExperiment_Sorting calls
      // FireRecentProjectExperimentSortingChanged, and recentListHelper handles the sorting events
      // subscribed here.
      BackstageViewStartPageData.Instance.RecentProjectExperimentChanged += new RecentProjectExperimentChangedHandler(this.Instance_RecentProjectExperimentChanged);
      BackstageViewStartPageData.Instance.UninitializeObject += new UninitializeObjectHandler(this.Instance_UninitializeObject);
      BackstageViewStartPageData.Instance.RecentProjectExperimentSortingChanged += new RecentProjectExperimentSortingChangedHandler(this.recentListHelper.SortingChanged);
      BackstageViewStartPageData.Instance.RecentProjectExperimentSortingReset += new RecentProjectExperimentSortingResetHandler(this.recentListHelper.SortingReseted);
      // Restores the saved layout. The icon column stays first and visible, the name column is
      // always visible, and the path, opened and modified columns get their stored positions and
      // visibility. The defaults put name, path, opened and modified at display indexes 1 to 4,
      // all visible. Column 2 is not touched here.
      this.dataGridProjectExperiment.Columns[0].DisplayIndex = 0;
      this.dataGridProjectExperiment.Columns[0].Visibility = Visibility.Visible;
      this.dataGridProjectExperiment.Columns[1].DisplayIndex = this.ReadSettingAsInt("ProjectNamePosition", 1);
      this.dataGridProjectExperiment.Columns[1].Visibility = Visibility.Visible;
      this.dataGridProjectExperiment.Columns[3].DisplayIndex = this.ReadSettingAsInt("PathPosition", 2);
      int pathVisible = this.ReadSettingAsInt("PathColumnVisible", 1);
      // A stored 1 means visible; any other value, such as the 0 written for a hidden column,
      // gives Hidden.
      this.dataGridProjectExperiment.Columns[3].Visibility = pathVisible == 1 ? Visibility.Visible : Visibility.Hidden;
      this.dataGridProjectExperiment.Columns[4].DisplayIndex = this.ReadSettingAsInt("OpenedPosition", 3);
      int openedVisible = this.ReadSettingAsInt("OpenedColumnVisible", 1);
      this.dataGridProjectExperiment.Columns[4].Visibility = openedVisible == 1 ? Visibility.Visible : Visibility.Hidden;
      this.dataGridProjectExperiment.Columns[5].DisplayIndex = this.ReadSettingAsInt("ModifiedPosition", 4);
      int modifiedVisible = this.ReadSettingAsInt("ModifiedColumnVisible", 1);
      this.dataGridProjectExperiment.Columns[5].Visibility = modifiedVisible == 1 ? Visibility.Visible : Visibility.Hidden;
      // The remaining steps only sync the header menu's check marks with the restored visibility.
      // If the menu or submenu is missing they are skipped, and the columns are already set.
      if (!(this.dataGridProjectExperiment.Resources[(object) "HeaderMenu"] is ContextMenu resource))
        return;
      // The second header menu item holds the column toggles; its items 0, 1 and 2 match the path,
      // opened and modified columns.
      MenuItem menuItem = resource.Items[1] as MenuItem;
      if (menuItem == null)
        return;
      if (menuItem.Items[0] is MenuItem pathMenuItem)
        pathMenuItem.IsChecked = pathVisible == 1;
      if (menuItem.Items[1] is MenuItem openedMenuItem)
        openedMenuItem.IsChecked = openedVisible == 1;
      if (menuItem.Items[2] is MenuItem modifiedMenuItem)
        modifiedMenuItem.IsChecked = modifiedVisible == 1;
    }

    public void SetSite(IBackstageWindowSite site)
    {
      this.site = site;
      this.site.HelpID = 55192;
    }

    internal void StartupCompleted()
    {
      // The spin value is assigned before initialized becomes true, so
      // SpinControlProjects_SpinValueChanged ignores any change that assignment raises instead of
      // writing the same size back.
      this.BuildRecentFiles();
      this.spinControlProjects.Value = BackstageViewStartPageData.Instance.ProjectManager.RecentExperimentListSize;
      this.initialized = true;
    }

    private void KeyTipPressed(Key key)
    {
      // Clearing the selection first leaves SelectedIndex at -1, so the P key tip selects the
      // first row.
      this.dataGridProjectExperiment.SelectedItem = null;
      switch (key)
      {
        case Key.P:
          this.dataGridProjectExperiment.Focus();
          if (this.dataGridProjectExperiment.SelectedIndex == -1)
            this.dataGridProjectExperiment.SelectedIndex = 0;
          ((DataGridRow) this.dataGridProjectExperiment.ItemContainerGenerator.ContainerFromIndex(0))?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
          break;
        case Key.X:
          this.spinControlProjects.FocusText();
          break;
      }
    }

    private int ReadSettingAsInt(string sName, int dValue) => (int) BackstageViewStartPageData.Instance.ReadSetting("BackstageViews/Recent", sName, (object) dValue);

    private void UserControl_PreviewKeyUpOrDown(object sender, KeyEventArgs e) => this.helper.OnPreviewKeyUpOrDown(e);

    private void UserControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) => this.helper.ResetKeyTipVisibility();

    /// <summary>
    /// Any change to the shared recent list resets the grid's sort direction.
    /// </summary>
    private void Instance_RecentProjectExperimentChanged(object sender, EventArgs e) => this.recentListHelper.ResetSortDirection();

    /// <summary>
    /// Runs when the shared data is torn down. It marks the page uninitialized and unsubscribes
    /// itself so a later raise does not reach it. It then writes each configurable column's display
    /// position and visibility, storing Visible as 1 and Hidden or Collapsed as 0, the encoding the
    /// constructor reads back.
    /// </summary>
    private void Instance_UninitializeObject(object sender, EventArgs e)
    {
      this.initialized = false;
      BackstageViewStartPageData.Instance.UninitializeObject -= new UninitializeObjectHandler(this.Instance_UninitializeObject);
      BackstageViewStartPageData.Instance.WriteSetting("BackstageViews/Recent", "ProjectNamePosition", (object) this.dataGridProjectExperiment.Columns[1].DisplayIndex);
      BackstageViewStartPageData.Instance.WriteSetting("BackstageViews/Recent", "PathPosition", (object) this.dataGridProjectExperiment.Columns[3].DisplayIndex);
      BackstageViewStartPageData.Instance.WriteSetting("BackstageViews/Recent", "OpenedPosition", (object) this.dataGridProjectExperiment.Columns[4].DisplayIndex);
      BackstageViewStartPageData.Instance.WriteSetting("BackstageViews/Recent", "ModifiedPosition", (object) this.dataGridProjectExperiment.Columns[5].DisplayIndex);
      BackstageViewStartPageData pathSettings = BackstageViewStartPageData.Instance;
      string pathSection = "BackstageViews/Recent";
      string pathColumnVisibleName = "PathColumnVisible";
      int pathVisibleValue;
      if (this.dataGridProjectExperiment.Columns[3].Visibility != Visibility.Visible)
        pathVisibleValue = 0;
      else
        pathVisibleValue = 1;
      int pathVisible = pathVisibleValue;
      pathSettings.WriteSetting(pathSection, pathColumnVisibleName, (object) pathVisible);
      BackstageViewStartPageData openedSettings = BackstageViewStartPageData.Instance;
      string openedSection = "BackstageViews/Recent";
      string openedColumnVisibleName = "OpenedColumnVisible";
      int openedVisibleValue;
      if (this.dataGridProjectExperiment.Columns[4].Visibility != Visibility.Visible)
        openedVisibleValue = 0;
      else
        openedVisibleValue = 1;
      int openedVisible = openedVisibleValue;
      openedSettings.WriteSetting(openedSection, openedColumnVisibleName, (object) openedVisible);
      BackstageViewStartPageData modifiedSettings = BackstageViewStartPageData.Instance;
      string modifiedSection = "BackstageViews/Recent";
      string modifiedColumnVisibleName = "ModifiedColumnVisible";
      int modifiedVisibleValue;
      if (this.dataGridProjectExperiment.Columns[5].Visibility != Visibility.Visible)
        modifiedVisibleValue = 0;
      else
        modifiedVisibleValue = 1;
      int modifiedVisible = modifiedVisibleValue;
      modifiedSettings.WriteSetting(modifiedSection, modifiedColumnVisibleName, (object) modifiedVisible);
    }

    private void ComponentSite_Disconnect(object sender, EventArgs e)
    {
      // After detaching, componentSite is null, which SpinControlFiles_SpinValueChanged checks
      // before use.
      this.componentSite.Disconnect -= new EventHandler<EventArgs>(this.ComponentSite_Disconnect);
      this.componentSite.Application.DocumentCommands.RecentFilesChanged -= new EventHandler<EventArgs>(this.DocumentCommands_RecentFilesChanged);
      this.componentSite = null;
    }

    private void DocumentCommands_RecentFilesChanged(object sender, EventArgs e) => this.BuildRecentFiles();

    /// <summary>
    /// Clears and refills recentFiles, skipping null, empty or whitespace entries but keeping each
    /// file's array index. For entries "a", "" and "b" it adds "a" with index 0 and "b" with index
    /// 2.
    /// </summary>
    private void BuildRecentFiles()
    {
      this.recentFiles.Clear();
      for (int index = 0; index < this.componentSite.Application.DocumentCommands.RecentFiles.Length; ++index)
      {
        if (!string.IsNullOrWhiteSpace(this.componentSite.Application.DocumentCommands.RecentFiles[index]))
          this.recentFiles.Add(new RecentFile(this.componentSite.Application.DocumentCommands.RecentFiles[index], index));
      }
    }

    /// <summary>
    /// The backstage is closed only when command 40701 is enabled. The selection is then cleared
    /// and the command runs with the entry's Index. The Enter and context-menu handlers below
    /// follow the same steps.
    /// </summary>
    private void DataGridCellProjectExperiment_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      if (!(this.dataGridProjectExperiment.SelectedItem is RecentProjectExperiment selectedItem))
        return;
      if (BackstageWrapper.Instance.GetIsEnabledForCommand(40701))
        this.site.CloseBackstage();
      this.dataGridProjectExperiment.SelectedItem = null;
      BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40701, selectedItem.Index);
    }

    private void DataGridCellProjectExperiment_KeyDown(object sender, KeyEventArgs e)
    {
      // Other keys, and selections that are not a RecentProjectExperiment, are ignored.
      if (e.Key != Key.Return || !(this.dataGridProjectExperiment.SelectedItem is RecentProjectExperiment selectedItem))
        return;
      if (BackstageWrapper.Instance.GetIsEnabledForCommand(40701))
        this.site.CloseBackstage();
      this.dataGridProjectExperiment.SelectedItem = null;
      BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40701, selectedItem.Index);
    }

    private void DataGridProjectExperiment_ResetSortDirection_Click(object sender, RoutedEventArgs e) => this.recentListHelper.ResetSortDirection();

    private void MenuItemRecentProjectExperimentOpen_Click(object sender, RoutedEventArgs e)
    {
      if (!(this.dataGridProjectExperiment.SelectedItem is RecentProjectExperiment selectedItem))
        return;
      if (BackstageWrapper.Instance.GetIsEnabledForCommand(40701))
        this.site.CloseBackstage();
      this.dataGridProjectExperiment.SelectedItem = null;
      BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40701, selectedItem.Index);
    }

    private void MenuItemRecentProjectExperimentClear_Click(object sender, RoutedEventArgs e) => RecentListHelper.ClearRecentProjectsList();

    private void UserControl_IsVisibleChanged(
      object sender,
      DependencyPropertyChangedEventArgs e)
    {
      // Runs on both showing and hiding: the selection is cleared and the grid becomes the focused
      // element of this control's focus scope.
      this.dataGridProjectExperiment.SelectedItem = null;
      FocusManager.SetFocusedElement(FocusManager.GetFocusScope((DependencyObject) this), (IInputElement) this.dataGridProjectExperiment);
    }

    private void MenuItemRecentProjectExperimentRemove_Click(object sender, RoutedEventArgs e)
    {
      // Removal is ignored before StartupCompleted and after uninitialization.
      if (!this.initialized)
        return;
      RecentListHelper.RemoveFromRecentProjectsList(this.dataGridProjectExperiment);
    }

    private void SpinControlProjects_SpinValueChanged(int newValue)
    {
      if (!this.initialized || BackstageViewStartPageData.Instance == null)
        return;
      // The new size goes to the shared data only after startup and while that data exists.
      BackstageViewStartPageData.Instance.RecentProjectExperimentCollectionSize = newValue;
    }

    private void SpinControlFiles_SpinValueChanged(int newValue)
    {
      // The file limit is written only while initialized and still connected to the component
      // site.
      if (!this.initialized || this.componentSite == null)
        return;
      this.componentSite.Application.DocumentCommands.MaximalNumberOfRecentFiles = newValue;
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e) => FocusManager.SetFocusedElement(FocusManager.GetFocusScope((DependencyObject) this), (IInputElement) this.dataGridProjectExperiment);

    private void DataGridProjectExperiment_Sorting(object sender, DataGridSortingEventArgs e)
    {
      if (!this.initialized || BackstageViewStartPageData.Instance == null)
        return;
      // The sort request reaches the shared data only after startup.
      BackstageViewStartPageData.Instance.FireRecentProjectExperimentSortingChanged(this.dataGridProjectExperiment, e);
    }

    private void MenuItemColumnsVisible_CheckChanged(object sender, RoutedEventArgs e)
    {
      // Finds the column whose Header equals the menu item's Header. Both are object-typed, so ==
      // compares references and matches only the same instance. The first match takes the item's
      // checked state and the loop stops; with no match nothing changes.
      if (!(e.Source is MenuItem source))
        return;
      foreach (DataGridColumn column in this.dataGridProjectExperiment.Columns)
      {
        if (column.Header == source.Header)
        {
          column.Visibility = source.IsChecked ? Visibility.Visible : Visibility.Hidden;
          break;
        }
      }
    }
  }
}
