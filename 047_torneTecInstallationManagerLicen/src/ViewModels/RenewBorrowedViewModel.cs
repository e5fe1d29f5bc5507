/*
 * Builds the license-renewal step of the license administration wizard: it lists borrowed licenses
 * that can be returned, found in the local containers of the LicenseContainers singleton, and lets
 * the user check the ones to renew. The list is rebuilt from scratch whenever the singleton raises
 * PropertyChanged, is rescanned, or the borrow-source filter changes, and it is shown through a
 * grouped and sorted view whose settings are saved to and loaded from application settings. When
 * navigation to the finish view is requested, ConfirmNavigationRequest validates the checked
 * licenses, asks for a borrow period and confirmation, and starts the background renewal. It then
 * refuses that navigation. The completion callback fills the renewed collection, sets Failed and
 * Finished, and runs the parent's NextCommand, which the navigation check now lets through.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using torneTec.InstallationManager.Licensing.Misc;
using torneTec.InstallationManager.Licensing.Models;
using torneTec.InstallationManager.Licensing.Properties;
using torneTec.InstallationManager.Licensing.Views;
using torneTec.InstallationManager.Types;
using torneTec.InstallationManager.Views;
using torneTec.SessionManager;
using torneTec.SessionManager.Licensing;
using Prism.Commands;
using Prism.Regions;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// ViewModel for license renewal.
    /// </summary>
    public sealed class RenewBorrowedViewModel : LicenseAdministrationScenarioViewModel, IConfirmNavigationRequest
    {
        #region --- Members ---

        /// <summary>
        /// Created lazily by the BorrowedLicenses getter over innerBorrowedLicensesCollection, so
        /// grouping and sort descriptions live on this view and not on the collection itself.
        /// </summary>
        private ListCollectionView borrowedLicenses;
        /// <summary>
        /// Filled only by RenewBorrowedLicensesCompleted with one entry per license sent for
        /// renewal, and emptied by Reset.
        /// </summary>
        readonly ObservableCollection<BorrowedLicenseViewModel> innerRenewedCollection = new ObservableCollection<BorrowedLicenseViewModel>();
        /// <summary>
        /// Backing list of the borrowed-licenses table; its contents are replaced wholesale by
        /// UpdateInnerCollection and emptied by RescanContainers.
        /// </summary>
        readonly ObservableCollection<LicenseViewModel> innerBorrowedLicensesCollection = new ObservableCollection<LicenseViewModel>();
        /// <summary>
        /// Created lazily by the RenewedCollection getter, the same way as borrowedLicenses.
        /// </summary>
        private ListCollectionView renewedCollection;
        /// <summary>
        /// Property name used for grouping; "None" means no grouping, and ConfigureGrouping reads
        /// this field rather than its argument, so it must be assigned first.
        /// </summary>
        private string currentGrouping;
        /// <summary>
        /// Secondary sort property, kept apart from the grouping property so it survives a change
        /// of grouping.
        /// </summary>
        private string currentSorting;

        /// <summary>
        /// Defaults to true, so AddLicenses hides licenses whose borrow source is unavailable until
        /// the user turns the filter off.
        /// </summary>
        private bool showOnlyItemsWithAvailableBorrowSource = true;

        /// <summary>
        /// Collection of licenses, for which the 'Renew borrowed' operation is executed.
        /// </summary>
        readonly List<LicenseViewModel> licensesForRenew = new List<LicenseViewModel>();

        #endregion


        #region --- Constructors ---

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="parentViewModel">Defines the current license administration scenario</param>
        public RenewBorrowedViewModel(LicenseAdministrationScenarioStartupViewModel parentViewModel)
            : base(parentViewModel)
        {
            // Property names in SupportedGroupings are handed to PropertyGroupDescription and
            // SortDescription, so each must match a property path on LicenseViewModel, except
            // "None", which is handled as a special value.
            LicenseVisibility = new RenewBorrowedLicenseVisisbilityViewModel();
            SupportedGroupings = new List<string>
            { 
                "None", 
                "Name", 
                "BorrowSourceCmContainer",
                "CmContainer",
                "CmContainerName",
                "CmContainerType",
                "BorrowServerName"
            };
            currentGrouping = "BorrowSourceCmContainer";

            // Each handler is a private method below; the three commands with ObservesCanExecute
            // are re-evaluated by Prism whenever the observed property raises PropertyChanged.
            UpdateLicenseSelectionCommand = new DelegateCommand<SelectionChangedEventArgs>(UpdateLicensesSelection);
            SortingCommand = new DelegateCommand<DataGridSortingEventArgs>(ConfigureSorting);
            RescanCommand = new DelegateCommand(RescanContainers);

            ConfigureLicenseVisibilityCommand = new DelegateCommand(ConfigureLicenseVisibility);

            // CanExecute follows IsAnyLicenseSelected, which is only announced by
            // UpdateLicensesSelection, so the toggle command stays disabled until the grid reports
            // a selection change.
            ToggleSelectedLicensesCommand = new DelegateCommand(ToggleSelectedLicenses).ObservesCanExecute(o => IsAnyLicenseSelected);
            CheckAllLicensesCommand = new DelegateCommand(CheckAllLicenses).ObservesCanExecute(o => IsAnyLicenseAvailable);
            UncheckAllLicensesCommand = new DelegateCommand(UncheckAllLicenses).ObservesCanExecute(o => IsAnyLicenseAvailable);

            // Every add, remove or clear re-announces the two derived properties;
            // IsAnyLicenseAvailable also drives CanExecute of the check-all and uncheck-all
            // commands.
            innerBorrowedLicensesCollection.CollectionChanged += (sender, args) =>
            {
                OnPropertyChanged("IsAnyLicenseAvailable");
                OnPropertyChanged("LicensesStatusInfo");
            };

            // Any property change on the singleton rebuilds the list through
            // LicenseContainersOnPropertyChanged, not only changes to the container collections.
            LicenseContainers.Instance.PropertyChanged += LicenseContainersOnPropertyChanged;

            // If LAN containers have not been collected yet, only a refresh of local containers is
            // requested here, and the list is filled when the singleton reports a change.
            // Otherwise the existing data is used at once.
            if (!LicenseContainers.Instance.LanContainersCollected)
            {
                LicenseContainers.Instance.Refresh(CmContainerLocation.Local, false);
            }
            else
            {
                UpdateInnerCollection();
            }

            // Runs after the list is set up, so the saved grouping and sorting replace the
            // constructor's default grouping on the view.
            LoadSettings();
        }


        #endregion

        #region --- Properties ---

        /// <summary>
        /// See <see cref="LicenseAdministrationScenarioViewModel.DisplayNameFinish"/>
        /// </summary>
        public override string DisplayNameFinish
        {
            // Picks the finish-page title from the Failed flag that RenewBorrowedLicensesCompleted
            // sets.
            get { return Failed ? Resources.RenewBorrowedViewModel_DisplayNameFinish_Return_Borrowed_Licenses_Failed : Resources.RenewBorrowedViewModel_DisplayNameFinish_Return_Borrowed_Licenses_Completed_; }
        }

        /// <summary>
        /// Display name of the renewable licenses.
        /// </summary>
        public string DisplayNameRenewableLicenses
        {
            get { return Resources.RenewBorrowedViewModel_DisplayNameReturnableLicenses_Return_Borrowed_Licenses; }
        }

        /// <summary>
        /// Constant true, so the result overview label is always shown for this scenario.
        /// </summary>
        public bool ShowResultOverviewLabel
        {
            get { return true; }
        }

        public string ResultOverviewLabel
        {
            get { return Resources.ResultOverviewLabel_State_of_your_processed_licenses; }
        }

        /// <summary>
        /// Long description of the renewable licenses.
        /// </summary>
        public string LongDescriptionRenewableLicenses
        {
            get { return Resources.RenewBorrowedViewModel_LongDescriptionReturnableLicenses_Choose_the_borrowed_license_s__to_be_returned__; }
        }

        /// <summary>
        /// Collection of borrowed licenses.
        /// </summary>
        public ICollectionView BorrowedLicenses
        {
            // The view is created on first access and reused afterwards, so this getter never
            // returns null.
            get
            {
                return borrowedLicenses ?? (borrowedLicenses = new ListCollectionView(innerBorrowedLicensesCollection));
            }
        }

        /// <summary>
        /// Collection of borrowed licenses, which have been renewed.
        /// </summary>
        public ICollectionView RenewedCollection
        {
            get
            {
                return renewedCollection ?? (renewedCollection = new ListCollectionView(innerRenewedCollection));
            }
        }

        /// <summary>
        /// Command to update license selection.
        /// </summary>
        public ICommand UpdateLicenseSelectionCommand { get; private set; }

        /// <summary>
        /// Command to sort the license table 
        /// </summary>
        public ICommand SortingCommand { get; private set; }

        /// <summary>
        /// Returns whether or not at least one license is selected.
        /// </summary>
        public bool IsAnyLicenseSelected
        {
            // SelectedLicenses builds a new list on each call, so this is a fresh count; it
            // reflects the IsSelected flags that UpdateLicensesSelection sets.
            get
            {
                return (SelectedLicenses.Count > 0);
            }
        }

        /// <summary>
        /// Command to toggle (i.e., check / uncheck) selected licenses.
        /// </summary>
        public ICommand ToggleSelectedLicensesCommand { get; private set; }

        /// <summary>
        /// Command to check all licenses.
        /// </summary>
        public ICommand CheckAllLicensesCommand { get; private set; }

        /// <summary>
        /// Command to uncheck all licenses.
        /// </summary>
        public ICommand UncheckAllLicensesCommand { get; private set; }

        /// <summary>
        /// Collection of supported grouping properties.
        /// </summary>
        public List<string> SupportedGroupings { get; private set; }

        /// <summary>
        /// Gets whether or not any (returnable) borrowed license is available.
        /// </summary>
        public bool IsAnyLicenseAvailable
        {
            // Counts every license in the list, whether or not its borrow source is available.
            get
            {
                return (innerBorrowedLicensesCollection.Count > 0);
            }
        }

        /// <summary>
        /// Command to perform a rescan of CmContainers.
        /// </summary>
        public ICommand RescanCommand { get; private set; }

        /// <summary>
        /// Collection of selected licenses.
        /// </summary>
        public List<LicenseViewModel> SelectedLicenses
        {
            // Filters on the IsSelected flag that UpdateLicensesSelection mirrors from the grid.
            // Each access returns a new list, so callers that read it several times enumerate the
            // collection again each time.
            get
            {
                return innerBorrowedLicensesCollection.Where(license => license.IsSelected).ToList();
            }
        }

        /// <summary>
        /// Current license grouping.
        /// </summary>
        public string CurrentGrouping
        {
            get
            {
                return currentGrouping;
            }
            // Values not in SupportedGroupings are ignored without notification. For a valid
            // value, the field is set before ConfigureGrouping, which checks the field for "None".
            // The current secondary sort is then reapplied with toggling disabled so its direction
            // does not flip; that call also saves the settings.
            set
            {
                if (SupportedGroupings.Contains(value))
                {
                    currentGrouping = value;
                    ConfigureGrouping(value);
                    ConfigureSorting(currentSorting, false);
                    OnPropertyChanged("CurrentGrouping");
                }
            }
        }

        /// <summary>
        /// Gets the view model to configure license visibility.
        /// </summary>
        public RenewBorrowedLicenseVisisbilityViewModel LicenseVisibility { get; private set; }

        /// <summary>
        /// Command to configure license visibility.
        /// </summary>
        public ICommand ConfigureLicenseVisibilityCommand { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not to show only items with accessible borrow source.
        /// </summary>
        public bool ShowOnlyItemsWithAvailableBorrowSource
        {
            get
            {
                return showOnlyItemsWithAvailableBorrowSource;
            }
            // A real change rebuilds the whole list, because the filter is applied only while
            // licenses are collected in AddLicenses.
            set
            {
                if (showOnlyItemsWithAvailableBorrowSource != value)
                {
                    showOnlyItemsWithAvailableBorrowSource = value;
                    UpdateInnerCollection();
                    OnPropertyChanged("ShowOnlyItemsWithAvailableBorrowSource");
                }
            }
        }

        /// <summary>
        /// Collection of borrowed licenses, which are checked.
        /// </summary>
        public List<LicenseViewModel> CheckedLicenses
        {
            // Like SelectedLicenses, this builds a new list on each access, from the IsChecked
            // flag of each license.
            get
            {
                return innerBorrowedLicensesCollection.Where(licenseViewModel => licenseViewModel.IsChecked).ToList();
            }
        }

        /// <summary>
        /// Gets information regarding the displayed licenses.
        /// </summary>
        public string LicensesStatusInfo
        {
            // Produces text such as "Licenses: 3" for three listed licenses; it is re-announced by
            // the CollectionChanged handler set in the constructor.
            get { return String.Format("Licenses: {0}", innerBorrowedLicensesCollection.Count); }
        }

        #endregion

        #region --- Properties for licenses ---

        /// <summary>
        /// Specifies the renewal period of checked borrowed licenses.
        /// </summary>
        uint BorrowPeriod { get; set; }

        #endregion

        #region --- Methods ---

        #region --- Helpers ---

        /// <summary>
        /// Collects all (returnable) borrowed licenses from all local containers.
        /// </summary>
        /// <returns>Collection of licenses</returns>
        private ObservableCollection<LicenseViewModel> CollectLicenses()
        {
            // If collecting fails, the exception is logged and whatever was gathered so far is
            // returned, so callers always get a collection, possibly empty.
            ObservableCollection<LicenseViewModel> licenses = new ObservableCollection<LicenseViewModel>();
            try
            {
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "Start.", "CollectLicenses");
                AddLicenses(licenses, LicenseContainers.Instance.AllLocalContainers);
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "End.", "CollectLicenses");
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "CollectLicenses");
            }
            return licenses;
        }

        /// <summary>
        /// Adds licenses to the target collection.
        /// </summary>
        /// <param name="target">Target collection to fill</param>
        /// <param name="source">Source collection of containers</param>
        private void AddLicenses(ObservableCollection<LicenseViewModel> target, ObservableCollection<CmContainer> source)
        {
            // An exception here stops the scan but keeps the licenses already added to the target;
            // CollectLicenses never sees the exception because it is logged here.
            try
            {
                foreach (CmContainer container in source)
                {
                    // Only entries the container reports as accessible are scanned, and only
                    // returnable borrowed ones are kept. When the borrow-source filter is on,
                    // entries whose borrow source is unavailable are dropped as well.
                    foreach (CmLicenseEntry licenseEntry in container.LicenseEntriesAccessibleOnly)
                    {
                        if (!licenseEntry.IsReturnableBorrowed)
                            continue;

                        // A new LicenseViewModel is created per entry on every rebuild, so checks
                        // and selections set on the instances from an earlier rebuild are not
                        // carried over by this code.
                        LicenseViewModel licenseViewModel = new LicenseViewModel(licenseEntry);
                        if (ShowOnlyItemsWithAvailableBorrowSource && !licenseViewModel.IsBorrowSourceAvailable)
                            continue;

                        target.Add(licenseViewModel);
                    }
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "AddLicenses");
            }
        }

        /// <summary>
        /// Handles every PropertyChanged of the LicenseContainers singleton, whatever the property
        /// name, by rebuilding the list.
        /// </summary>
        private void LicenseContainersOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            UpdateInnerCollection();
        }

        /// <summary>
        /// Updates the inner collection of borrowed licenses.
        /// </summary>
        private void UpdateInnerCollection()
        {
            // Clearing first and then adding the new set raises CollectionChanged, which updates
            // IsAnyLicenseAvailable and LicensesStatusInfo.
            innerBorrowedLicensesCollection.Clear();
            innerBorrowedLicensesCollection.AddRange(CollectLicenses());
            // An empty property name tells WPF bindings that every property may have changed,
            // including SelectedLicenses and CheckedLicenses, which are computed on access.
            OnPropertyChanged(string.Empty);
            // Re-applies the stored grouping to the view after the contents are replaced.
            ApplyGrouping();
        }

        /// <summary>
        /// Applies grouping to the collection of borrowed licenses.
        /// </summary>
        private void ApplyGrouping()
        {
            try
            {
                // Reading BorrowedLicenses creates the view if needed, so this check passes once
                // the getter has run.
                if (BorrowedLicenses != null)
                {
                    ObservableCollection<GroupDescription> groupDescriptions = BorrowedLicenses.GroupDescriptions;
                    groupDescriptions.Clear();
                    // "None" leaves the group descriptions empty, which shows the licenses as a
                    // flat list.
                    if (currentGrouping != "None")
                    {
                        groupDescriptions.Add(new PropertyGroupDescription(currentGrouping));
                    }
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ApplyGrouping");
            }
        }

        /// <summary>
        /// Updates the license selection.
        /// </summary>
        /// <param name="selectionChangedEventArgs">SelectionChangedEventArgs</param>
        private void UpdateLicensesSelection(SelectionChangedEventArgs selectionChangedEventArgs)
        {
            try
            {
                // A null argument leaves all flags untouched and raises no notification.
                if (selectionChangedEventArgs != null)
                {
                    // Items that are not LicenseViewModel instances are skipped; only license rows
                    // get their IsSelected flag changed.
                    foreach (object item in selectionChangedEventArgs.AddedItems)
                    {
                        LicenseViewModel licenseViewModel = item as LicenseViewModel;
                        if (licenseViewModel != null)
                        {
                            licenseViewModel.IsSelected = true;
                        }
                    }
                    foreach (object item in selectionChangedEventArgs.RemovedItems)
                    {
                        LicenseViewModel licenseViewModel = item as LicenseViewModel;
                        if (licenseViewModel != null)
                        {
                            licenseViewModel.IsSelected = false;
                        }
                    }
                    // Announcing this lets Prism re-evaluate ToggleSelectedLicensesCommand through
                    // ObservesCanExecute.
                    OnPropertyChanged("IsAnyLicenseSelected");
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "UpdateLicensesSelection");
            }
        }

        /// <summary>
        /// Configures sorting of licenses.
        /// </summary>
        private void ConfigureSorting(DataGridSortingEventArgs args)
        {
            try
            {
                // The sort property is the column's SortMemberPath, and toggling is allowed so a
                // repeated click on the same column can reverse the direction.
                string sortingProperty = args.Column.SortMemberPath;
                ConfigureSorting(sortingProperty, true);
                // Marking the event handled stops the DataGrid from applying its own sort on top
                // of the sort descriptions configured here; if the column is missing, the
                // exception is logged and the event stays unhandled.
                args.Handled = true;
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ConfigureSorting");
            }
        }

        /// <summary>
        /// Configures sorting of borrowed licenses.
        /// </summary>
        /// <param name="sortingProperty">Property to sort by</param>
        /// <param name="allowToggle">Determines if toggling of the sort direction is allowed</param>
        private void ConfigureSorting(string sortingProperty, bool allowToggle)
        {
            try
            {
                // The SortDescriptionCollection extension receives the previous sort and the
                // grouping property so it can decide direction and order; its rules are defined
                // outside this class.
                BorrowedLicenses.SortDescriptions.ConfigureSorting(sortingProperty, allowToggle, currentSorting, currentGrouping);

                // Don't set 'currentSorting' to 'currentGrouping' to keep original configuration for future changes of 'currentGrouping'
                if (sortingProperty != currentGrouping)
                    currentSorting = sortingProperty;

                // Settings are written after every sort change, including the reapply triggered by
                // the CurrentGrouping setter.
                SaveSettings();
                OnPropertyChanged("Sorting");
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ConfigureSorting");
            }
        }

        /// <summary>
        /// Configures grouping of borrowed licenses.
        /// </summary>
        /// <param name="grouping">Grouping property</param>
        private void ConfigureGrouping(string grouping)
        {
            try
            {
                // Unsupported names leave the existing group descriptions as they are. Because the
                // "None" check below reads currentGrouping, callers assign that field before
                // calling.
                if (SupportedGroupings.Contains(grouping))
                {
                    ObservableCollection<GroupDescription> groupDescriptions = BorrowedLicenses.GroupDescriptions;
                    groupDescriptions.Clear();
                    if (currentGrouping != "None")
                    {
                        groupDescriptions.Add(new PropertyGroupDescription(grouping));
                    }
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ConfigureGrouping");
            }
        }

        /// <summary>
        /// Loads settings.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                // Starts from an empty sort list so the group sort is added first and the
                // secondary sort second; the view sorts by the group property before the column
                // property.
                BorrowedLicenses.SortDescriptions.Clear();

                string group = Settings.Default.RenewBorrowedViewModel_GroupSortName;
                // A stored group name that is not in SupportedGroupings, including an empty one,
                // falls back to the grouping already in currentGrouping.
                if (SupportedGroupings.Contains(group))
                {
                    currentGrouping = group;
                    ConfigureGrouping(group);

                    ListSortDirection sortDirection;
                    // Direction strings are parsed case-insensitively; an unparsable or missing
                    // value falls back to Ascending.
                    if (Enum.TryParse(Settings.Default.RenewBorrowedViewModel_GroupSortDirection, true, out sortDirection))
                    {
                        SortDescription groupSorting = new SortDescription(group, sortDirection);
                        BorrowedLicenses.SortDescriptions.Add(groupSorting);
                    }
                    else
                    {
                        SessionManagerLogging.WriteInfoLogEntry(GetType(), "No setting for 'GroupSortDirection' found.", "LoadSettings");
                        BorrowedLicenses.SortDescriptions.Add(new SortDescription(group, ListSortDirection.Ascending));
                    }
                }
                else
                {
                    SessionManagerLogging.WriteInfoLogEntry(GetType(), "No setting for 'GroupSortName' found.", "LoadSettings");
                    // In this fallback only the grouping is applied; no group sort description is
                    // added.
                    ConfigureGrouping(CurrentGrouping);
                }

                string sort = Settings.Default.RenewBorrowedViewModel_SortName;
                // With no stored sort name, only the group sort, if any, is active and
                // currentSorting stays as it was.
                if (!String.IsNullOrEmpty(sort))
                {
                    currentSorting = sort;

                    ListSortDirection sortDirection;
                    if (Enum.TryParse(Settings.Default.RenewBorrowedViewModel_SortDirection, true, out sortDirection))
                    {
                        SortDescription sorting = new SortDescription(sort, sortDirection);
                        BorrowedLicenses.SortDescriptions.Add(sorting);
                    }
                    else
                    {
                        SessionManagerLogging.WriteInfoLogEntry(GetType(), "No setting for 'SortDirection' found.", "LoadSettings");
                        BorrowedLicenses.SortDescriptions.Add(new SortDescription(sort, ListSortDirection.Ascending));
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
        /// Saves settings.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                // The grouping is always stored, even "None", so LoadSettings restores it next
                // time.
                Settings.Default.RenewBorrowedViewModel_GroupSortName = CurrentGrouping;
                foreach (SortDescription sortDescription in BorrowedLicenses.SortDescriptions)
                {
                    // The sort description on the grouping property gives the group direction. Any
                    // other description is stored as the secondary sort; if there are several, the
                    // last one wins.
                    if (sortDescription.PropertyName == CurrentGrouping)
                    {
                        Settings.Default.RenewBorrowedViewModel_GroupSortDirection = sortDescription.Direction.ToString();
                    }
                    else
                    {
                        Settings.Default.RenewBorrowedViewModel_SortName = sortDescription.PropertyName;
                        Settings.Default.RenewBorrowedViewModel_SortDirection = sortDescription.Direction.ToString();
                    }
                }
                // Persists every value assigned above in one save.
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "SaveSettings");
            }
        }

        /// <summary>
        /// Performs a rescan of CmContainers.
        /// </summary>
        private void RescanContainers()
        {
            // The list is emptied at once. It is filled again only when the singleton raises
            // PropertyChanged after the refresh, through LicenseContainersOnPropertyChanged.
            innerBorrowedLicensesCollection.Clear();
            LicenseContainers.Instance.RefreshAll(false);
        }

        /// <summary>
        /// Configures license visibility.
        /// </summary>
        private void ConfigureLicenseVisibility()
        {
            try
            {
                // Shown modally with the shared LicenseVisibility view model as data context, so
                // changes made in the dialog act on that same instance.
                ConfigureBooleanPropertiesDialog configurationDialog = new ConfigureBooleanPropertiesDialog
                {
                    DataContext = LicenseVisibility
                };
                configurationDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ConfigureLicenseVisibility");
            }
        }

        /// <summary>
        /// Toggles the check state of selected licenses.
        /// </summary>
        private void ToggleSelectedLicenses()
        {
            try
            {
                // The first flag is true when any selected license is unchecked, and the second
                // when every selected license is checked. For three selected licenses with two
                // checked, the flags are true and false, so all three become checked. With all
                // three checked, the flags are false and true, so all three become unchecked.
                bool allSelectedLicensesChecked = SelectedLicenses.Any(licenseViewModel => licenseViewModel.IsSelected && !licenseViewModel.IsChecked);
                bool allSelectedLicensesUnchecked = SelectedLicenses.All(licenseViewModel => licenseViewModel.IsSelected && licenseViewModel.IsChecked);
                foreach (LicenseViewModel licenseViewModel in SelectedLicenses)
                {
                    // Licenses whose borrow source is unavailable keep their check state, matching
                    // CheckAllLicenses.
                    if (licenseViewModel.IsBorrowSourceAvailable)
                    {
                        licenseViewModel.IsChecked = allSelectedLicensesChecked && !allSelectedLicensesUnchecked;
                    }
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ToggleSelectedLicenses");
            }
        }

        /// <summary>
        /// Unchecks all licenses.
        /// </summary>
        private void UncheckAllLicenses()
        {
            try
            {
                // Unchecks every listed license, including those with an unavailable borrow
                // source, which the check commands never touch.
                foreach (LicenseViewModel licenseViewModel in innerBorrowedLicensesCollection)
                {
                    licenseViewModel.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "UncheckAllLicenses");
            }
        }

        /// <summary>
        /// Checks all licenses with available borrow source.
        /// </summary>
        private void CheckAllLicenses()
        {
            try
            {
                foreach (LicenseViewModel licenseViewModel in innerBorrowedLicensesCollection)
                {
                    // Licenses whose borrow source is unavailable are skipped, so they can only be
                    // checked by other means.
                    if (licenseViewModel.IsBorrowSourceAvailable)
                    {
                        licenseViewModel.IsChecked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "CheckAllLicenses");
            }
        }

        /// <summary>
        /// Renews checked licenses.
        /// </summary>
        private void RenewBorrowedLicenses()
        {
            try
            {
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "Start.", "RenewBorrowedLicenses");
                // Takes a snapshot of the checked licenses into licensesForRenew. The completion
                // callback iterates that list, not CheckedLicenses, so later changes to the table
                // do not affect how results are matched.
                licensesForRenew.Clear();
                licensesForRenew.AddRange(CheckedLicenses);
                // BackgroundOperations performs the renewal with the chosen period and reports
                // through RenewBorrowedLicensesCompleted; the "End." entry below is logged as soon
                // as this call returns.
                BackgroundOperations.RenewBorrowedLicenses(licensesForRenew, BorrowPeriod, RenewBorrowedLicensesCompleted);
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "End.", "RenewBorrowedLicenses");
            }
            catch (Exception ex)
            {
                // Only a failure while starting the operation sets Failed here; failures of the
                // renewal itself are detected in the completion callback.
                Failed = true;
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "RenewBorrowedLicenses");
            }
        }

        /// <summary>
        /// Handles completion of the 'RenewBorrowedLicenses' operation.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="args">Event args</param>
        private void RenewBorrowedLicensesCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            try
            {
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "Start.", "RenewBorrowedLicensesCompleted");
                // The result must be an array of exactly four objects; otherwise nothing is
                // updated and only the log entries are written. Only elements 2 and 3 are read:
                // per-license entries and per-license borrow info, both keyed by the
                // LicenseViewModel sent.
                object[] objects = args.Result as object[];
                if (objects != null && objects.Length == 4)
                {
                    Dictionary<LicenseViewModel, CmLicenseEntry> infoDictionary = (Dictionary<LicenseViewModel, CmLicenseEntry>)objects[2];
                    Dictionary<LicenseViewModel, CmBorrowedLicenseInfo> borrowedLicenseInfoDict = (Dictionary<LicenseViewModel, CmBorrowedLicenseInfo>)objects[3];

                    // Determine success status - we assume success unless we encounter an error
                    bool success = true;

                    // Renewal counts as failed if any license has no entry, an entry that is no
                    // longer a returnable borrow, or no borrow info. A license missing from a
                    // dictionary makes the indexer throw, which is caught below, and then neither
                    // Failed nor Finished is changed.
                    foreach (LicenseViewModel license in licensesForRenew)
                    {
                        if (infoDictionary[license] == null || !infoDictionary[license].IsReturnableBorrowed || borrowedLicenseInfoDict[license] == null)
                        {
                            // No entry found or borrowed license info couldn't be retrieved, the borrow fails
                            success = false;
                            break;
                        }
                    }

                    // The result rows are built for every license even when success is false. Each
                    // row wraps the borrow-source license in a new LicenseViewModel together with
                    // its borrow info and entry.
                    innerRenewedCollection.Clear();
                    foreach (LicenseViewModel licenseViewModel in licensesForRenew)
                    {
                        innerRenewedCollection.Add(new BorrowedLicenseViewModel(new LicenseViewModel(licenseViewModel.BorrowSourceLicense), borrowedLicenseInfoDict[licenseViewModel], infoDictionary[licenseViewModel]));
                    }

                    Result = String.Empty;
                    Failed = !success;
                    // Setting Finished before NextCommand runs makes ConfirmNavigationRequest skip
                    // its checks, so the navigation to the finish view is allowed this time.
                    Finished = true;

                    // Asks the container singleton to refresh; its change notification rebuilds
                    // the borrowed-license list.
                    LicenseContainers.Instance.RefreshAll(false);

                    OnPropertyChanged(string.Empty);
                    ParentViewModel.NextCommand.Execute(null);
                }
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "End.", "RenewBorrowedLicensesCompleted");
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "RenewBorrowedLicensesCompleted");
            }
        }
        /// <summary>
        /// Takes the smallest MaxBorrowPeriod among the checked licenses, starting from
        /// uint.MaxValue. For checked licenses with 86400 and 3600, the result is 3600. The caller
        /// treats the value as seconds and only calls this once at least one license is checked.
        /// </summary>
        private int GetMaximumSupportedBorrowPeriodForLicenses()
        {
            uint maximumBorrowPeriod = uint.MaxValue;
            foreach (LicenseViewModel viewModel in CheckedLicenses)
            {
                maximumBorrowPeriod = Math.Min(maximumBorrowPeriod, viewModel.WrappedItem.MaxBorrowPeriod);
            }
            return (int)maximumBorrowPeriod;
        }

        /// <summary>
        /// Returns the scenario to its start state: result fields cleared, result lists emptied and
        /// all licenses unchecked. Selection flags and the listed licenses stay as they are.
        /// </summary>
        protected override internal void Reset()
        {
            Result = String.Empty;
            Failed = false;
            Finished = false;
            innerRenewedCollection.Clear();
            licensesForRenew.Clear();
            UncheckAllLicenses();

            OnPropertyChanged(string.Empty);
        }

        #endregion

        #endregion

        #region IConfirmNavigationRequest

        /// <summary>
        /// Prism calls this before leaving the view. Only navigation to "RenewBorrowedFinishView"
        /// that passes this instance as the "ViewModel" parameter, while not Finished, goes through
        /// the checks; any other request is allowed at the end. The comparison against the
        /// parameter is by reference.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            try
            {
                if (this == navigationContext.Parameters["ViewModel"] && navigationContext.Uri.OriginalString == "RenewBorrowedFinishView" && !Finished)
                {
                    // ------------------------ CHECK IF AT LEAST ONE LICENSE IS CHECKED ---------------------------

                    if (CheckedLicenses.Count < 1)
                    {
                        // With nothing checked, the user is told to check a license and the
                        // navigation is refused.
                        UserInteraction.ShowMessageBox(Resources.RenewBorrowedViewModel_ConfirmNavigationRequest_Specify_at_least_one_license_to_be_returned_, Resources.RenewBorrowedViewModel_ConfirmNavigationRequest_No_License_checked, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        continuationCallback(false);
                        return;
                    }

                    // These two lists hold distinct serial numbers: the containers that are borrow
                    // sources and the containers holding the borrowed copies.
                    List<string> containersToCheckForServerLicense = new List<string>();
                    List<string> containersToCheckForBorrowedLicense = new List<string>();
                    
                    foreach (LicenseViewModel licenseViewModel in CheckedLicenses)
                    {
                        if (!containersToCheckForServerLicense.Contains(licenseViewModel.BorrowSourceCmContainerInstance.SerialNumber))
                        {
                            containersToCheckForServerLicense.Add(licenseViewModel.BorrowSourceCmContainerInstance.SerialNumber);
                        }

                        if(!containersToCheckForBorrowedLicense.Contains(licenseViewModel.CmContainerInstance.SerialNumber))
                        {
                            containersToCheckForBorrowedLicense.Add(licenseViewModel.CmContainerInstance.SerialNumber);
                        }
                    }

                    bool conflictingContainersFound = false;
                    string conflictingContainers = string.Empty;
                    
                    // A serial number in both lists is a conflict. For example, license A held in
                    // S1 and borrowed from S2, plus license B held in S2 and borrowed from S3,
                    // give sources {S2, S3} and holders {S1, S2}, so S2 is reported.
                    foreach (string serialNumber in containersToCheckForBorrowedLicense)
                    {
                        if(containersToCheckForServerLicense.Contains(serialNumber))
                        {
                            conflictingContainers = conflictingContainers + serialNumber + ", ";
                            conflictingContainersFound = true;
                        }
                    }

                    if(conflictingContainersFound)
                    {
                        // remove the last ', '
                        conflictingContainers = conflictingContainers.TrimEnd(',',' ');
                        
                        // The list of conflicting containers is shown and the navigation is
                        // refused; the user must change which licenses are checked.
                        UserInteraction.ShowMessageBox
                            ("Renew borrowed licenses is not supported for the selected licenses. A renew is not possible if a CmContainer contains a borrowed license and a server license where both are involved in the renewal process. Conflicting CmContainers: " + conflictingContainers,
                                "Renew not supported", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        continuationCallback(false);
                        return;
                    }

                    // ------------------------ DEFINE BORROW PERIOD ---------------------------

                    TimeSpan maximumSupportedBorrowPeriod = new TimeSpan(0, 0, 0, GetMaximumSupportedBorrowPeriodForLicenses());

                    // The dialog is pre-filled with days, hours and minutes of the maximum, so
                    // seconds are dropped: 90061 seconds appears as 1 day, 1 hour and 1 minute.
                    EnterTimeSpanDialog enterTimeSpanDialog = new EnterTimeSpanDialog(maximumSupportedBorrowPeriod.Days, maximumSupportedBorrowPeriod.Hours, maximumSupportedBorrowPeriod.Minutes)
                    {
                        Owner = Application.Current.MainWindow
                    };

                    // Anything other than an explicit true result, including closing the dialog,
                    // cancels the navigation.
                    bool? result = enterTimeSpanDialog.ShowDialog();
                    if (result != true)
                    {
                        continuationCallback(false);
                        return;
                    }

                    TimeSpan enteredBorrowPeriod = enterTimeSpanDialog.OverallTimeSpan;
                    // A period longer than the maximum needs confirmation with OK to go on; Cancel
                    // refuses the navigation. A period within the maximum goes on without a
                    // prompt.
                    if ((maximumSupportedBorrowPeriod < enteredBorrowPeriod) &&
                        (MessageBoxResult.OK != UserInteraction.ShowMessageBox(Resources.LicenseBorrowingViewModel_ConfirmNavigationRequest_EnteredBorrowPeriodExceedsMaximum,
                                                                               Resources.LicenseBorrowingViewModel_ConfirmNavigationRequest_BorrowPeriodTooLong,
                                                                               MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK)))
                    {
                        continuationCallback(false);
                        return;
                    }

                    // BorrowPeriod takes the dialog's total in seconds and is passed to the
                    // background operation by RenewBorrowedLicenses.
                    BorrowPeriod = enterTimeSpanDialog.OverallSeconds;

                    // ------------------------ ASK FOR PERMISSION ---------------------------

                    string question = string.Format(Resources.RenewBorrowedViewModel_ConfirmNavigationRequest_Do_you_really_want_to_return_the__0__checked_license_s___, CheckedLicenses.Count);
                    // Anything other than Yes refuses the navigation, leaving the checks and the
                    // chosen period in place.
                    if (MessageBoxResult.Yes != UserInteraction.ShowMessageBox(question,
                                                                               Resources.RenewBorrowedViewModel_ConfirmNavigationRequest_Return_borrowed_licenses_,
                                                                               MessageBoxButton.YesNo, MessageBoxImage.Question))
                    {
                        continuationCallback(false);
                        return;
                    }

                    // The renewal is started but this navigation is refused. The later NextCommand
                    // call from RenewBorrowedLicensesCompleted, with Finished set, performs the
                    // move to the finish view.
                    RenewBorrowedLicenses();
                    continuationCallback(false);
                    return;
                }
            }
            catch(Exception ex)
            {
                // An exception in the checks is logged and the navigation is refused.
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ConfirmNavigationRequest");
                // Any exception during the checks, dialogs or start of renewal is logged and the
                // navigation is refused.
                continuationCallback(false);
                return;
            }
            // Reached for any navigation that the guard above does not intercept, including the
            // one issued after the renewal has finished.
            continuationCallback(true);
        }

        #endregion
    }
}
