/*
 * Presents the installation list as a sortable, groupable WPF collection view over the base
 * class's InnerCollection, and exposes commands for sorting by column header, choosing which
 * columns are visible and activating a release. The constructor builds the view, clears its
 * selection, wires the commands and restores grouping and sorting from application settings
 * through LoadSettings. Later sort changes from the header command or the CurrentGrouping setter
 * go through ConfigureSorting, which applies them and writes them back through SaveSettings. The
 * currentGrouping and currentSorting fields are the state shared by grouping, sorting and
 * persistence. Selection changes update the status bar and raise CurrentInstallation
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Prism.Commands;
using torneTec.InstallationManager.Core.Properties;
using torneTec.InstallationManager.Core.Utils;
using torneTec.InstallationManager.Core.Views;
using torneTec.InstallationManager.Interfaces;
using torneTec.InstallationManager.Types;
using torneTec.InstallationManager.Views;
using torneTec.SessionManager;
using CommonServiceLocator;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace torneTec.InstallationManager.Core.ViewModels
{
    /// <summary>
    /// Provides methods to control the installations overview, i.e. the middle
    /// part of the main view.
    /// </summary>
    [System.ComponentModel.Composition.Export()]
    public class InstallationsOverviewViewModel : InstallationsBaseViewModel
    {
        /// <summary>
        /// View over InnerCollection that carries the selection, grouping and sort descriptions the
        /// grid binds to.
        /// </summary>
        readonly System.Windows.Data.ListCollectionView installations;
        /// <summary>
        /// Column-visibility model handed to the visibility dialog as its DataContext; it loads and
        /// saves its own settings.
        /// </summary>
        readonly InstallationsVisisbilityViewModel installationVisibility = new InstallationsVisisbilityViewModel();
        /// <summary>
        /// Whitelist of property names accepted as a grouping; "None" stands for an ungrouped view.
        /// </summary>
        readonly List<string> supportedGroupings;
        /// <summary>
        /// Name of the active grouping property; ConfigureGrouping reads this field rather than its
        /// argument, so it must be assigned before that call.
        /// </summary>
        string currentGrouping;
        /// <summary>
        /// Last non-grouping column sorted on; passed to the sorting extension and persisted as
        /// SortName.
        /// </summary>
        string currentSorting;

        #region Constructors and deconstructors

        /// <summary>
        /// Constructor
        /// </summary>
        public InstallationsOverviewViewModel()
        {
            // ListCollectionView wraps InnerCollection without copying it, so changes to the base
            // collection show up in this view.
            installations = new System.Windows.Data.ListCollectionView(InnerCollection);
            // reset to 'no selected item'
            installations.MoveCurrentTo(null);

            // The grid's sorting event arguments are routed to the overload that reads
            // SortMemberPath and suppresses the grid's own sorting.
            SortingCommand = new DelegateCommand<System.Windows.Controls.DataGridSortingEventArgs>(ConfigureSorting);
            ConfigureInstallationVisibilityCommand = new DelegateCommand(ConfigureInstallationVisibility);
            // Prism's ObservesCanExecute re-evaluates CanExecute whenever PropertyChanged is
            // raised for IsActivateReleaseAllowed.
            DelegateCommand activateReleaseCommand = new DelegateCommand(ActivateRelease);
            activateReleaseCommand
                .ObservesCanExecute(o => IsActivateReleaseAllowed);
            ActivateReleaseCommand = activateReleaseCommand;

            // forward notification
            installations.CurrentChanged += InstallationsOnCurrentChanged;

            // The order here is the order offered to the user.
            supportedGroupings = new List<string>
            {
                "None",
                "Type",
                "Release",
                "State"
            };
            // Default grouping, set before LoadSettings so its fallback branch groups by Type when
            // no valid stored grouping exists.
            this.currentGrouping = "Type";
            this.LoadSettings();
        }

        #endregion


        #region Implementation of InstallationsBaseViewModel

        /// <summary>
        /// Get the current installation.
        /// </summary>
        public InstallationViewModel CurrentInstallation
        {
            // Null when nothing is selected, for example right after construction, because the
            // view was moved to no item.
            get
            {
                return installations.CurrentItem as InstallationViewModel;
            }
        }

        /// <summary>
        /// Write a short description of the currently selected installation to
        /// the status bar.
        /// </summary>
        protected override void WriteToStatusBar()
        {
            try
            {
                // The status bar is written only while this view is active, so an inactive tab
                // does not overwrite another tab's status text.
                if (base.IsActive)
                {
                    IStatusBar statusBar =
                        ServiceLocator.Current.GetInstance<IStatusBar>();
                    InstallationViewModel current = installations.CurrentItem as InstallationViewModel;
                    if (current != null)
                    {
                        statusBar.Info = "Selected installation:\t " + current.Path;
                    }
                    else
                    {
                        statusBar.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a missing status bar service does not
                // break selection handling.
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true,
                    ex, "WriteToStatusBar");
            }
        }
        #endregion


        #region Public methods

        /// <summary>
        /// Get the title.
        /// </summary>
        public new string Title
        {
            // Declared with new, so this value is seen only through this type; code holding a
            // base-class reference reads the base member.
            get
            {
                return "Installations";
            }
        }
        /// <summary>
        /// Get the visibility for the custom header item. By now, this is 
        /// always visible as it is not instance-dependent
        /// </summary>
        public new Visibility CustomTabItemHeaderVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }
        /// <summary>
        /// Get the long description.
        /// </summary>
        public new string LongDescription
        {
            get
            {
                return Resources.InstallationsViewModel_LongDescription;
            }
        }
        /// <summary>
        /// Get the installations views.
        /// </summary>
        public System.ComponentModel.ICollectionView Installations
        {
            get
            {
                // Exposed as ICollectionView so bindings see the grouped and sorted view, not the
                // raw collection.
                return installations;
            }
        }

        /// <summary>
        /// Get a list of supported groupings.
        /// </summary>
        public List<string> SupportedGroupings
        {
            get
            {
                return this.supportedGroupings;
            }
        }

        /// <summary>
        /// Get or set the current grouping.
        /// </summary>
        public string CurrentGrouping
        {
            get
            {
                return this.currentGrouping;
            }
            set
            {
                // Unsupported names, for example "Foo", are ignored with no change notification.
                // Setting "Release" stores it, regroups, reapplies the current column sort without
                // toggling, saves settings and notifies.
                if (SupportedGroupings.Contains(value))
                {
                    this.currentGrouping = value;
                    ConfigureGrouping(value);
                    // because 'currentGrouping' is always sorted up (and can only be sorted up...)
                    ConfigureSorting(currentSorting, false);
                    OnPropertyChanged("CurrentGrouping");
                }
            }
        }

        /// <summary>
        /// Get the sort command.
        /// </summary>
        public System.Windows.Input.ICommand SortingCommand
        {
            get;
        }

        /// <summary>
        /// Get the command to open the 'configure installations visibility' dialog.
        /// </summary>
        public System.Windows.Input.ICommand ConfigureInstallationVisibilityCommand
        {
            get;
        }

        /// <summary>
        /// Get the command to activate a release.
        /// </summary>
        public System.Windows.Input.ICommand ActivateReleaseCommand
        {
            get;
        }

        /// <summary>
        /// Get the installations visiblity.
        /// </summary>
        public InstallationsVisisbilityViewModel InstallationVisibility
        {
            get
            {
                return this.installationVisibility;
            }
        }

        /// <summary>
        /// Get if the activate release command can execute.
        /// </summary>
        public bool IsActivateReleaseAllowed
        {
            get
            {
                // An empty list, missing write rights or a pending reboot each disable the
                // activate-release command.
                return InnerCollection.Any() &&
                    PreconditionRequest.Instance.HasGeneralWriteAccessRight &&
                    !PreconditionRequest.Instance.IsSystemRebootRequired;
            }
        }

        public bool CanActivateRelease
        {
            get
            {
                // Separate from IsActivateReleaseAllowed; this checks admin rights and is not tied
                // to the command's CanExecute.
                return PreconditionRequest.Instance.HasUserAdminRights;
            }
        }

        /// <summary>
        /// Get info for status bar.
        /// </summary>
        public string InstallationsInfo
        {
            get
            {
                // Counts the view's items, so the text reads "Installations: 3" when the view
                // holds three items.
                return string.Format("Installations: {0}", installations.Count);
            }
        }
        #endregion



        #region Control Logic

        /// <summary>
        /// Configure grouping
        /// </summary>
        /// <param name="grouping"></param>
        private void ConfigureGrouping(string grouping)
        {
            try
            {
                if (SupportedGroupings.Contains(grouping))
                {
                    // Cleared first so the view has at most one group level at a time.
                    System.Collections.ObjectModel.ObservableCollection<GroupDescription> groups = installations.GroupDescriptions;
                    groups.Clear();
                    // "None" leaves the view ungrouped; both callers assign currentGrouping to the
                    // same name before calling, so the field and the argument agree.
                    if (currentGrouping != "None")
                    {
                        groups.Add(new System.Windows.Data.PropertyGroupDescription(grouping));
                    }
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ConfigureGrouping");
            }
        }

        /// <summary>
        /// Configure sorting 
        /// </summary>
        /// <param name="sortingProperty"></param>
        /// <param name="allowToggle"></param>
        private void ConfigureSorting(string sortingProperty, bool allowToggle)
        {
            try
            {
                // The sorting extension receives the previous sort and the grouping, so it can
                // account for the grouping sort alongside the column sort.
                installations.SortDescriptions.ConfigureSorting(sortingProperty, allowToggle, this.currentSorting, this.currentGrouping);
                // Sorting on the grouping property does not replace currentSorting. For example,
                // clicking "Type" while grouped by Type keeps the earlier column, such as "Path",
                // as the remembered sort.
                if (sortingProperty != currentGrouping)
                {
                    currentSorting = sortingProperty;
                }
                // Every sort change, including one caused by regrouping, is persisted right away.
                this.SaveSettings();
                OnPropertyChanged("Sorting");
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ConfigureSorting");
            }
        }

        /// <summary>
        /// Configure sorting
        /// </summary>
        /// <param name="args"></param>
        private void ConfigureSorting(System.Windows.Controls.DataGridSortingEventArgs args)
        {
            try
            {
                // SortMemberPath names the bound property, which becomes the sort key.
                string sortingProperty = args.Column.SortMemberPath;
                ConfigureSorting(sortingProperty, true);
                // Marking the event handled stops the DataGrid from applying its own sort on top
                // of the view model's sort descriptions.
                args.Handled = true;
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ConfigureSorting");
            }
        }

        /// <summary>
        /// Load sorting settings from disk settings.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                // Starting from an empty list means the sort added for the grouping property below
                // comes first in the list and the column sort second.
                installations.SortDescriptions.Clear();
                // load 'grouping settings'
                string groupSortName = Settings.Default.InstallationsViewModel_GroupSortName;
                if (this.SupportedGroupings.Contains(groupSortName))
                {
                    this.currentGrouping = groupSortName;
                    this.ConfigureGrouping(groupSortName);
                    // Direction strings are parsed case-insensitively; a missing or unparsable
                    // value falls back to Ascending in the else branch.
                    if (Enum.TryParse(Settings.Default.InstallationsViewModel_GroupSortDirection, true, out System.ComponentModel.ListSortDirection direction))
                    {
                        SortDescription groupSorting = new SortDescription(groupSortName, direction);
                        installations.SortDescriptions.Add(groupSorting);
                    }
                    else
                    {
                        SessionManagerLogging.WriteInfoLogEntry(GetType(), "No setting for 'GroupSortDirection' found.", "LoadSettings");
                        installations.SortDescriptions.Add(new SortDescription(groupSortName, System.ComponentModel.ListSortDirection.Ascending));
                    }
                }
                else
                {
                    // Reached when the stored grouping is not in the whitelist; the view is
                    // grouped by the constructor's default without adding a group sort.
                    SessionManagerLogging.WriteInfoLogEntry(GetType(), "No setting for 'GroupSortName' found.", "LoadSettings");
                    // fallback. 'Configure' a grouping/sorting without setting it
                    this.ConfigureGrouping(this.CurrentGrouping);
                }
                // load 'column sorting settings'
                string propertyName = Settings.Default.InstallationsViewModel_SortName;
                // An empty stored name leaves only the grouping sort, if there is one, in place.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.currentSorting = propertyName;
                    if (Enum.TryParse(Settings.Default.InstallationsViewModel_SortDirection, true, out System.ComponentModel.ListSortDirection direction))
                    {
                        SortDescription groupSorting = new SortDescription(propertyName, direction);
                        installations.SortDescriptions.Add(groupSorting);
                    }
                    else
                    {
                        SessionManagerLogging.WriteInfoLogEntry(GetType(), "No setting for 'SortDirection' found.", "LoadSettings");
                        installations.SortDescriptions.Add(new SortDescription(propertyName, System.ComponentModel.ListSortDirection.Ascending));
                    }
                }
                else
                {
                    SessionManagerLogging.WriteInfoLogEntry(GetType(), "No setting for 'SortName' found.", "LoadSettings");
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "LoadSettings");
            }
        }

        /// <summary>
        /// Save sorting settings to disk settings.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                Settings.Default.InstallationsViewModel_GroupSortName = this.CurrentGrouping;
                // Splits the sort list by property. With grouping "Type" and sorts [Type
                // Ascending, Path Descending], it stores GroupSortDirection "Ascending", SortName
                // "Path" and SortDirection "Descending". If only the group sort exists, SortName
                // keeps its previous value.
                foreach (SortDescription sortDescription in installations.SortDescriptions)
                {
                    if (sortDescription.PropertyName == this.CurrentGrouping)
                    {
                        Settings.Default.InstallationsViewModel_GroupSortDirection = sortDescription.Direction.ToString();
                    }
                    else
                    {
                        Settings.Default.InstallationsViewModel_SortName = sortDescription.PropertyName;
                        Settings.Default.InstallationsViewModel_SortDirection = sortDescription.Direction.ToString();
                    }
                }
                // Settings.Default.Save writes the values back to the settings store.
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "SaveSettings");
            }
        }

        /// <summary>
        /// Handles the current item of the installation view.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="eventArgs">The arguments.</param>
        private void InstallationsOnCurrentChanged(object sender, EventArgs eventArgs)
        {
            // Updates the status bar before notifying so bindings and the status text reflect the
            // same selection.
            this.WriteToStatusBar();
            OnPropertyChanged("CurrentInstallation");
        }

        /// <summary>
        /// Show the configure installation visible dialog.
        /// </summary>
        private void ConfigureInstallationVisibility()
        {
            try
            {
                // Shown with no owner window, so its position is not tied to the main window.
                ConfigureBooleanPropertiesDialog dialog = new ConfigureBooleanPropertiesDialog
                {
                    DataContext = this.InstallationVisibility
                };
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ConfigureInstallationVisibility");
            }
        }

        /// <summary>
        /// Activate all installations of the provided release.
        /// </summary>
        private void ActivateRelease()
        {
            try
            {
                // Nothing happens unless this check returns true.
                if (UserInteraction.CheckForRunningPrograms())
                {
                    ChooseReleaseDialog dialog = new ChooseReleaseDialog(this)
                    {
                        Owner = Application.Current.MainWindow
                    };
                    // A null result, for example when the dialog closes without a result, is
                    // treated like cancel.
                    bool? runResult = dialog.ShowDialog();
                    if ((runResult ?? false) &&
                        !string.IsNullOrEmpty(dialog.TargetRelease))
                    {
                        // Built on the calling thread before the background work starts, so the
                        // worker loop walks this private list and not InnerCollection.
                        List<InstallationViewModel> nonActiveInstallations = new List<InstallationViewModel>();
                        // pre-calc to display total count of nonactive installations
                        foreach (InstallationViewModel installation in this.InnerCollection)
                        {
                            // Releases match by exact string equality; installations that are
                            // already active are skipped.
                            if (installation.Release == dialog.TargetRelease &&
                                !installation.Active)
                            {
                                nonActiveInstallations.Add(installation);
                            }
                        }
                        // The user confirms before any activation; answering No ends the method
                        // without starting work.
                        if (MessageBoxResult.Yes == UserInteraction.ShowMessageBox(
                            string.Format("Activate all installations of Release '{0}'?", dialog.TargetRelease),
                            "Activate torneTec installations?", MessageBoxButton.YesNo, MessageBoxImage.Question))
                        {
                            // The three delegates appear to be the work, the progress and the
                            // completion handlers; the progress handler reads the UserState value
                            // that the work loop reports.
                            BackgroundOperationLauncher.Instance.StartOperation(
                                 string.Format("Activating installations of Release '{0}'...", dialog.TargetRelease),
                                  true, true, (sender, args) =>
                                  {
                                      foreach (InstallationViewModel installation in nonActiveInstallations)
                                      {
                                          // report progress
                                          ((System.ComponentModel.BackgroundWorker)sender).ReportProgress(0, installation);
                                          installation.ActivateIfPossible();
                                      }
                                  },
                                  (sender, args) =>
                                  {
                                      // This cast depends on the work loop reporting
                                      // InstallationViewModel instances as UserState.
                                      InstallationViewModel installation = (InstallationViewModel)args.UserState;
                                      ServiceLocator.Current.GetInstance<IStatusBar>()
                                            .AdditionalInfo = string.Format("Processing '{0}'.", installation.Path);
                                  },
                                  (sender, args) =>
                                  {
                                      // Success is judged by checking InnerCollection again for
                                      // inactive installations of the release, not by results from
                                      // ActivateIfPossible.
                                      if (this.InnerCollection.Any(inst => inst.Release == dialog.TargetRelease &&
                                          !inst.Active))
                                      {
                                          UserInteraction.ShowMessageBox(string.Format(
                                              "Not all installations of Release '{0}' could be activated.", dialog.TargetRelease),
                                                  "Finished with errors", MessageBoxButton.OK, MessageBoxImage.Hand);
                                      }
                                      else
                                      {
                                          UserInteraction.ShowMessageBox(string.Format(
                                              "Successfully activated all installations of Release '{0}'.", dialog.TargetRelease),
                                                  "Finished successfully", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                      }
                                  },
                                  null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures while preparing the operation are logged and swallowed.
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ActivateRelease");
            }
        }
        #endregion
    }
}
