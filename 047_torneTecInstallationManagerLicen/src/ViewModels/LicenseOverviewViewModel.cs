/*
 * Builds and presents a filtered, grouped and sorted list of license entries for a WPF license
 * overview, plus commands to rescan, report, copy tickets and navigate. Entries are read from the
 * LicenseContainers singleton: local containers always, and LAN containers too when the local-only
 * filter is off. They are wrapped in LicenseViewModel objects in innerCollection, which a lazily
 * created ListCollectionView exposes to the UI. Every PropertyChanged from the singleton rebuilds
 * that list and may prompt once about due license alerts. Grouping and sort choices are restored
 * from application settings at construction and written back whenever sorting changes.
 */
namespace torneTec.InstallationManager.Licensing.ViewModels
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;

    using CommonServiceLocator;

    using Prism.Commands;
    using Prism.Regions;

    using torneTec.InstallationManager.Types;
    using torneTec.InstallationManager.Views;
    using torneTec.InstallationManager.Licensing.Misc;
    using torneTec.InstallationManager.Licensing.Models;

    using torneTec.SessionManager;
    using torneTec.SessionManager.Licensing;

    #endregion

    /// <summary>
    /// Exposed for composition via Export; navigation hooks come from INavigationAware, and
    /// bindings refresh through PropertyChanged.
    /// </summary>
    [Export]
    public class LicenseOverviewViewModel : INotifyPropertyChanged, INavigationAware
    {
        #region Fields

        /// <summary>
        /// Created on first read of Licenses. Other members use this field directly, so they depend
        /// on that getter having already run.
        /// </summary>
        private ListCollectionView licenses;
        /// <summary>
        /// Holds a name from SupportedGroupings. "None" means no group description is applied.
        /// </summary>
        private string currentGrouping;
        /// <summary>
        /// Property name of the secondary sort. Clicks on the grouped column never replace it.
        /// </summary>
        private string currentSorting;
        /// <summary>
        /// One-shot flag: once set, NotifyUserIfRequired does nothing more for this instance.
        /// </summary>
        private bool licenseAlertDone;
        /// <summary>
        /// Set only by OnNavigatedTo when navigation came from a license alert. It skips the
        /// confirmation prompt.
        /// </summary>
        private bool showAlertsWithoutAskingUser;
        private bool showAlertedLicensesOnly;
        /// <summary>
        /// Defaults to true, so the list built in the constructor holds local containers only.
        /// </summary>
        private bool showLocalLicensesOnly = true;

        /// <summary>
        /// The single backing list for the view. It is cleared and refilled in place, so the view
        /// keeps its group and sort descriptions across rebuilds.
        /// </summary>
        private readonly ObservableCollection<LicenseViewModel> innerCollection = new ObservableCollection<LicenseViewModel>();

        #endregion
        #region Constructors

        public LicenseOverviewViewModel()
        {
            // Entries other than "None" are passed as property names to PropertyGroupDescription
            // and SortDescription.
            SupportedGroupings = new List<string>() { "None", "Name", "Accessibility", "CmContainer", "Borrowing", "CmContainerName", "CmContainerType", "Location", "ServerName", "ServerName", "Parent" };
            currentGrouping = "CmContainer";
            RescanCommand = new DelegateCommand(RescanContainers);
            ExportToReportCommand = new DelegateCommand(CreateReport);
            ConfigureLicenseVisibilityCommand = new DelegateCommand(ConfigureLicenseVisibility);
            SortingCommand = new DelegateCommand<DataGridSortingEventArgs>(ConfigureSorting);
            DeletedExpiredBorrowedLicensesCommand = new DelegateCommand(DeleteExpiredBorrowedLicenses);
            ShowServerSearchListCommand = new DelegateCommand(ShowServerSearchList);
            // Rescans only when the configuration dialog reports a change.
            ConfigureAlertsCommand = new DelegateCommand(() => { if (LicenseAlertsConfiguration.Configure()) { RescanContainers(); } });
            NavigateToRenewBorrowedCommand = new DelegateCommand(() =>
            {
                // Asks the licensing region to show LicenseAdministrationView. The TargetView
                // parameter tells it which start view to open.
                var regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
                var navigationParameters = new NavigationParameters();
                navigationParameters.Add("TargetView", "RenewBorrowedStartView");
                regionManager.RequestNavigate("InstallationManager.MainView.Licensing", new Uri("LicenseAdministrationView", UriKind.Relative), navigationParameters);
            });
            NavigateToLicenseUpdateCommand = new DelegateCommand(() =>
            {
                var regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
                var navigationParameters = new NavigationParameters();
                navigationParameters.Add("TargetView", "LicenseUpdateStartView");
                regionManager.RequestNavigate("InstallationManager.MainView.Licensing", new Uri("LicenseAdministrationView", UriKind.Relative), navigationParameters);
            });
            var temp = new DelegateCommand(CopyTickets);
            // The command becomes executable only while a row is selected. It re-queries when
            // IsAnyLicenseSelected is raised, which UpdateLicenseSelection does.
            temp.ObservesCanExecute(o => IsAnyLicenseSelected);
            CopyTicketsCommand = temp;
            UpdateLicenseSelectionCommand = new DelegateCommand<SelectionChangedEventArgs>(UpdateLicenseSelection);

            // Any property change on the singleton, whatever its name, rebuilds the list and
            // checks for alerts.
            LicenseContainers.Instance.PropertyChanged += LicenseContainersOnPropertyChanged;

            // Must run before LoadSettings. It reaches ApplyGrouping, which reads Licenses and so
            // creates the licenses field that LoadSettings uses directly.
            UpdateInnerCollection();

            LoadSettings();
        }

        #endregion
        #region Properties

        public string Title
        {
            get { return Properties.Resources.LicenseOverviewViewModel_Title_License_Overview; }
        }

        public string LongDescription
        {
            get { return Properties.Resources.LicenseOverviewViewModel_LongDescription; }
        }

        /// <summary>
        /// Fixed values: the custom tab header is always shown and the default header always
        /// collapsed.
        /// </summary>
        public Visibility CustomTabItemHeaderVisibility
        {
            get
            {
                return System.Windows.Visibility.Visible;
            }
        }

        public Visibility DefaultTabItemHeaderVisibility
        {
            get
            {
                return System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Lazily wraps innerCollection. ListCollectionView follows the ObservableCollection's
        /// change notifications, so Clear and AddRange show up without replacing the view.
        /// </summary>
        public ICollectionView Licenses
        {
            get
            {
                if (licenses == null)
                {
                    licenses = new ListCollectionView(innerCollection);
                }

                return licenses;
            }
        }

        public List<string> SupportedGroupings { get; }

        /// <summary>
        /// Values not in SupportedGroupings are silently ignored. A valid value regroups, reapplies
        /// the remembered secondary sort under the new grouping and saves settings.
        /// </summary>
        public string CurrentGrouping
        {
            get
            {
                return currentGrouping;
            }
            set
            {
                if (SupportedGroupings.Contains(value))
                {
                    currentGrouping = value;
                    ConfigureGrouping(value);
                    ConfigureSorting(currentSorting, false);

                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Turning the filter off before any LAN containers were collected starts a remote refresh
        /// instead of rebuilding. The list is then rebuilt by LicenseContainersOnPropertyChanged
        /// when the singleton raises PropertyChanged.
        /// </summary>
        public bool ShowLocalLicensesOnly
        {
            get
            {
                return showLocalLicensesOnly;
            }
            set
            {
                if (showLocalLicensesOnly != value)
                {
                    showLocalLicensesOnly = value;

                    if (showLocalLicensesOnly == false && LicenseContainers.Instance.LanContainersCollected == false)
                    {
                        LicenseContainers.Instance.Refresh(CmContainerLocation.Remote, false);
                    }
                    else
                    {
                        UpdateInnerCollection();
                    }

                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// AddLicenses reads this flag, so a change needs a full rebuild.
        /// </summary>
        public bool ShowAlertedLicensesOnly
        {
            get
            {
                return showAlertedLicensesOnly;
            }
            set
            {
                if (showAlertedLicensesOnly != value)
                {
                    showAlertedLicensesOnly = value;

                    UpdateInnerCollection();

                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Product codes whose entries are left out of every list built here.
        /// </summary>
        private List<uint> HiddenProductCodes { get { return Models.Licenses.HiddenProductCodes; } }

        public ICommand RescanCommand { get; }

        /// <summary>
        /// Counts only entries that passed the filters, not every license in the containers.
        /// </summary>
        public bool IsAnyLicenseAvailable { get { return innerCollection.Count > 0; } }

        public ICommand ExportToReportCommand { get; }

        public ICommand ShowServerSearchListCommand { get; }

        public ICommand ConfigureLicenseVisibilityCommand { get; }

        public LicenseVisisbilityViewModel LicenseVisibility { get; } = new LicenseVisisbilityViewModel();

        public ICommand SortingCommand { get; }

        /// <summary>
        /// Linear scan over the displayed entries; false when the list is empty.
        /// </summary>
        public bool HasAnyBorrowedLicenseExpired
        {
            get
            {
                foreach (var item in innerCollection)
                {
                    if (item.BorrowExpired)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public bool HasAnyBorrowedLicenseNotExpired
        {
            get
            {
                foreach (var item in innerCollection)
                {
                    if (item.IsReturnableBorrowed)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public ICommand DeletedExpiredBorrowedLicensesCommand { get; }

        public ICommand NavigateToRenewBorrowedCommand { get; }

        /// <summary>
        /// Re-read by bindings when the list is rebuilt, because UpdateInnerCollection raises a
        /// change for all properties.
        /// </summary>
        public bool SupportsNavigateToRenewBorrowedCommand { get { return ApplicationSettings.SupportBorrowing && HasAnyBorrowedLicenseNotExpired; } }

        public bool SupportsBorrowing { get { return ApplicationSettings.SupportBorrowing; } }

        public ICommand NavigateToLicenseUpdateCommand { get; }

        /// <summary>
        /// Counts the filtered list, e.g. 12 shown entries give "Licenses: 12".
        /// </summary>
        public string LicensesStatusInfo
        {
            get
            {
                return string.Format("Licenses: {0}", innerCollection.Count);
            }
        }

        public ICommand ConfigureAlertsCommand { get; }

        public ICommand CopyTicketsCommand { get; }

        public ICommand UpdateLicenseSelectionCommand { get; }

        /// <summary>
        /// Reads the IsSelected flags that UpdateLicenseSelection keeps in step with the grid
        /// selection. A rebuild creates new LicenseViewModel objects, so earlier selections do not
        /// carry over.
        /// </summary>
        public bool IsAnyLicenseSelected
        {
            get
            {
                foreach (var item in innerCollection)
                {
                    if (item.IsSelected)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Returns a new list on every read, in innerCollection order rather than the view's sort
        /// order.
        /// </summary>
        public List<LicenseViewModel> SelectedLicenses
        {
            get
            {
                List<LicenseViewModel> selectedLicenses = new List<LicenseViewModel>();

                foreach (var item in innerCollection)
                {
                    if (item.IsSelected)
                    {
                        selectedLicenses.Add(item);
                    }
                }

                return selectedLicenses;
            }
        }
        #endregion
        #region Event Handlers

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Clipboard failures are logged and not rethrown, so the command never fails the UI.
        /// </summary>
        private void CopyTickets()
        {
            try
            {
                Clipboard.SetText(SelectedLicenses.GetCsvSeparatedTicketIds(), TextDataFormat.Text);
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }

        #endregion
        #region Methods

        // Create the OnPropertyChanged method to raise the event
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // An empty or null name tells WPF bindings that every property changed, which is how
            // the rebuild refreshes all bindings.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Uses only accessible entries, drops hidden product codes and module items, and with the
        /// alert filter on keeps only entries that have a user notification. Results go to a
        /// temporary list and reach the target in one AddRange, so an exception mid-loop adds
        /// nothing from this source.
        /// </summary>
        private void AddLicenses(ObservableCollection<LicenseViewModel> target, ObservableCollection<CmContainer> source)
        {
            try
            {
                List<LicenseViewModel> licenses = new List<LicenseViewModel>();

                foreach (var container in source)
                {
                    foreach (var license in container.LicenseEntriesAccessibleOnly)
                    {
                        if (!HiddenProductCodes.Contains(license.ProductCode) && license.IsModuleItem == false)
                        {
                            if (!ShowAlertedLicensesOnly || license.HasAnyUserNotification)
                            {
                                licenses.Add(new LicenseViewModel(license));
                            }
                        }
                    }
                }

                target.AddRange(licenses);
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }

        /// <summary>
        /// Source order decides the unsorted order: local activations, local dongles, local borrow
        /// containers, then the two LAN sources when the local-only filter is off. On an exception,
        /// the entries gathered so far are returned.
        /// </summary>
        private ObservableCollection<LicenseViewModel> CollectLicenses()
        {
            ObservableCollection<LicenseViewModel> licenses = new ObservableCollection<LicenseViewModel>();

            try
            {
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "Start.");

                AddLicenses(licenses, LicenseContainers.Instance.LocalTornetecAct);
                AddLicenses(licenses, LicenseContainers.Instance.LocalTornetecDongles);
                AddLicenses(licenses, LicenseContainers.Instance.LocalBorrowContainers);

                if (!ShowLocalLicensesOnly)
                {
                    AddLicenses(licenses, LicenseContainers.Instance.LanTornetecAct);
                    AddLicenses(licenses, LicenseContainers.Instance.LanTornetecDongles);
                }

                SessionManagerLogging.WriteInfoLogEntry(GetType(), "End.");
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }

            return licenses;
        }

        /// <summary>
        /// Uses currentGrouping without checking it against SupportedGroupings. Called after each
        /// rebuild to restore grouping on the view.
        /// </summary>
        private void ApplyGrouping()
        {
            try
            {
                if (Licenses != null)
                {
                    ObservableCollection<GroupDescription> groupDescriptions = Licenses.GroupDescriptions;

                    groupDescriptions.Clear();

                    if (currentGrouping != "None")
                    {
                        groupDescriptions.Add(new PropertyGroupDescription(currentGrouping));
                    }
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }

        private void UpdateInnerCollection()
        {
            innerCollection.Clear();

            // Runs before CollectLicenses, so the alert filter inside it is evaluated after the
            // compare time is refreshed.
            LicenseAlerts.Instance.RefreshCompareTime();
            innerCollection.AddRange(CollectLicenses());

            // force re-setting of all bindings
            OnPropertyChanged(string.Empty);

            ApplyGrouping();
        }

        /// <summary>
        /// Runs for every container change, including the remote refresh started by
        /// ShowLocalLicensesOnly and by RescanContainers. That makes it the point where those
        /// requests show up in the list.
        /// </summary>
        private void LicenseContainersOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            UpdateInnerCollection();

            // force re-setting of all bindings
            OnPropertyChanged(string.Empty);

            NotifyUserIfRequired();
        }

        /// <summary>
        /// Prompts at most once per instance, and only after enough containers are collected.
        /// Earlier calls leave licenseAlertDone false so a later container change retries. If no
        /// user notification is enabled at all, it marks itself done without checking anything.
        /// </summary>
        private void NotifyUserIfRequired()
        {
            try
            {
                if (!licenseAlertDone)
                {
                    // something is returned at licenseAlertDone == false only
                    // but it might be because of setting alertsEnabled == false
                    // check it
                    if (!LicenseAlerts.Instance.AnyUserNotificationEnabled)
                    {
                        licenseAlertDone = true;
                    }
                    else if (LicenseAlerts.Instance.NotifyOnlyForLocalLicenses && LicenseContainers.Instance.LocalContainersCollected || (LicenseContainers.Instance.LocalContainersCollected && LicenseContainers.Instance.LanContainersCollected))
                    {
                        licenseAlertDone = true;

                        // Checks only the entries currently displayed, so it follows both list
                        // filters.
                        bool hasWaning = innerCollection.Any(license => license.WrappedItem.HasWarnUserNotification);
                        // Info counts only when the last long-interval notification plus its day
                        // distance has passed. For example, a stamp 10 days ago with a distance of
                        // 7 gives 3 days past, so it counts; with a distance of 14 it does not.
                        bool hasInfo = innerCollection.Any(license => license.WrappedItem.HasInfoUserNotification) && (LicenseAlerts.Instance.RecentLongFrequentUserNotification.Add(TimeSpan.FromDays(LicenseAlerts.Instance.LongUserNotificatonDistance)) <= DateTime.Now);

                        // Same timing test for warnings, using the short-interval stamp and its
                        // day distance.
                        bool updateLongUserNotification = hasWaning && (LicenseAlerts.Instance.RecentShortFrequentUserNotification.Add(TimeSpan.FromDays(LicenseAlerts.Instance.ShortUserNotificatonDistance)) <= DateTime.Now);

                        bool hasSomeUserNotifications = hasInfo || updateLongUserNotification;

                        bool localLicensesOnly = false;

                        // When the view shows local licenses only, LAN alerts are not in
                        // innerCollection, so they are collected separately here. AddLicenses
                        // still applies the alert filter and hidden product codes.
                        if (!LicenseAlerts.Instance.NotifyOnlyForLocalLicenses && ShowLocalLicensesOnly)
                        {
                            // lan licenses
                            ObservableCollection<LicenseViewModel> lanLicenses = new ObservableCollection<LicenseViewModel>();

                            AddLicenses(lanLicenses, LicenseContainers.Instance.LanTornetecAct);
                            AddLicenses(lanLicenses, LicenseContainers.Instance.LanTornetecDongles);

                            bool hasLanWarings = lanLicenses.Any(license => license.WrappedItem.HasWarnUserNotification);
                            bool hasLanInfo = lanLicenses.Any(license => license.WrappedItem.HasInfoUserNotification) && (LicenseAlerts.Instance.RecentLongFrequentUserNotification + TimeSpan.FromDays(LicenseAlerts.Instance.LongUserNotificatonDistance) <= DateTime.Now);

                            bool updateLanLongUserNotification = hasLanWarings && (LicenseAlerts.Instance.RecentShortFrequentUserNotification + TimeSpan.FromDays(LicenseAlerts.Instance.ShortUserNotificatonDistance) <= DateTime.Now);

                            bool hasAnyLanUserNotification = hasLanInfo || updateLanLongUserNotification;
                            // True only when LAN entries carry a due notification. On confirmation
                            // the view is then switched to include LAN licenses, because
                            // ShowLocalLicensesOnly becomes its negation.
                            localLicensesOnly = hasAnyLanUserNotification; // ShowLocalLicensesOnly should be switched to false only in this case
                            hasSomeUserNotifications = hasSomeUserNotifications || hasAnyLanUserNotification || updateLanLongUserNotification;
                        }

                        if (hasSomeUserNotifications)
                        {
                            var userReaction = MessageBoxResult.Yes;

                            if (!showAlertsWithoutAskingUser)
                            {   // ask user
                                userReaction = UserInteraction.ShowMessageBox(Properties.Resources.LicenseAlert_Message_FoundLicenses, Properties.Resources.LicenseAlert_Caption_FoundLicenses, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                            }

                            if (showAlertsWithoutAskingUser || userReaction == MessageBoxResult.Yes)
                            {
                                // Both setters rebuild the list or start a refresh, so the view
                                // shows only alerted entries from the chosen scope.
                                ShowLocalLicensesOnly = !localLicensesOnly;
                                ShowAlertedLicensesOnly = true;

                                // Reveals the columns matching each enabled alert kind, so the
                                // reason for an alert is visible.
                                if (LicenseAlerts.Instance.NotifyBorrowExpiration)
                                {
                                    LicenseVisibility.BorrowExpirationTime.Value = true;
                                }
                                if (LicenseAlerts.Instance.NotifyMaintenanceEnd)
                                {
                                    LicenseVisibility.MaintenancePeriodEnd.Value = true;
                                }
                                if (LicenseAlerts.Instance.NotifyUsagePeriodEnd)
                                {
                                    LicenseVisibility.UsagePeriodEnd.Value = true;
                                }
                                if (LicenseAlerts.Instance.NotifyExpirationDate)
                                {
                                    LicenseVisibility.ExpirationTime.Value = true;
                                }

                                IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();

                                // Requests the licensing view in the main region first, then the
                                // overview inside the licensing region.
                                regionManager.RequestNavigate("InstallationManager.MainView", new Uri("LicensingView", UriKind.Relative));
                                regionManager.RequestNavigate("InstallationManager.MainView.Licensing", new Uri("LicenseOverviewView", UriKind.Relative));

                                // Notification stamps are moved forward only when the alert was
                                // actually shown, so a declined prompt leaves them unchanged.
                                if (updateLongUserNotification)
                                {
                                    LicenseAlerts.Instance.UpdateRecentLongFrequentUserNotification();
                                }
                                if (hasInfo)
                                {
                                    LicenseAlerts.Instance.UpdateRecentShortFrequentUserNotification();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }

        /// <summary>
        /// Clears the list at once so stale entries disappear. It is refilled when the refreshed
        /// containers raise PropertyChanged. Scope follows the local-only filter.
        /// </summary>
        private void RescanContainers()
        {
            innerCollection.Clear();

            if (ShowLocalLicensesOnly)
            {
                LicenseContainers.Instance.Refresh(CmContainerLocation.Local, false);
            }
            else
            {
                LicenseContainers.Instance.RefreshAll(false);
            }
        }

        private void CreateReport()
        {
            UserInteraction.GenerateReport(GetLicenses());
        }

        /// <summary>
        /// Reports only the displayed entries, in innerCollection order rather than the grid's
        /// sorted order.
        /// </summary>
        private List<CmLicenseEntry> GetLicenses()
        {
            List<CmLicenseEntry> licenses = new List<CmLicenseEntry>();

            foreach (var license in innerCollection)
            {
                licenses.Add(license.WrappedItem);
            }

            return licenses;
        }

        /// <summary>
        /// Modal dialog bound to the shared LicenseVisibility object, so toggles made there apply
        /// directly to this view model.
        /// </summary>
        private void ConfigureLicenseVisibility()
        {
            try
            {
                ConfigureBooleanPropertiesDialog configureBooleanPropertiesDialog = new ConfigureBooleanPropertiesDialog();
                configureBooleanPropertiesDialog.DataContext = LicenseVisibility;
                configureBooleanPropertiesDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }

        /// <summary>
        /// Builds the sort order as the group property first, then the secondary sort. For example,
        /// GroupSortName "Location", GroupSortDirection "descending", SortName "Name" and an empty
        /// SortDirection give [Location descending, Name ascending]. Direction text is parsed
        /// case-insensitively, and unparsable text falls back to ascending.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                licenses.SortDescriptions.Clear();

                string sortOrGroupName = Properties.Settings.Default.LicenseOverviewViewModel_GroupSortName;

                if (SupportedGroupings.Contains(sortOrGroupName))
                {
                    // Set before ConfigureGrouping because that method tests currentGrouping, not
                    // its argument.
                    currentGrouping = sortOrGroupName;
                    ConfigureGrouping(sortOrGroupName);
                    ListSortDirection sortOrGroupDirection;

                    if (Enum.TryParse(Properties.Settings.Default.LicenseOverviewViewModel_GroupSortDirection, true, out sortOrGroupDirection))
                    {
                        SortDescription groupSort = new SortDescription(sortOrGroupName, sortOrGroupDirection);
                        licenses.SortDescriptions.Add(groupSort);
                    }
                    else
                    {
                        SessionManagerLogging.WriteInfoLogEntry(GetType(), "No setting for 'GroupSortDirection' found.");

                        licenses.SortDescriptions.Add(new SortDescription(sortOrGroupName, ListSortDirection.Ascending));
                    }
                }
                else
                {
                    SessionManagerLogging.WriteInfoLogEntry(GetType(), "No setting for 'GroupSortName' found.");

                    // Keeps the constructor default grouping when the saved name is unknown or
                    // empty.
                    ConfigureGrouping(CurrentGrouping);
                }

                string sortName = Properties.Settings.Default.LicenseOverviewViewModel_SortName;

                if (!string.IsNullOrEmpty(sortName))
                {
                    currentSorting = sortName;
                    ListSortDirection sortDirection;

                    if (Enum.TryParse(Properties.Settings.Default.LicenseOverviewViewModel_SortDirection, true, out sortDirection))
                    {
                        SortDescription sort = new SortDescription(sortName, sortDirection);
                        licenses.SortDescriptions.Add(sort);
                    }
                    else
                    {
                        SessionManagerLogging.WriteInfoLogEntry(GetType(), "No setting for 'SortDirection' found.");

                        licenses.SortDescriptions.Add(new SortDescription(sortName, ListSortDirection.Ascending));
                    }
                }
                else
                {
                    SessionManagerLogging.WriteInfoLogEntry(GetType(), "No setting for 'SortName' found.");
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }

        /// <summary>
        /// The sort on the grouping property stores the group direction. Any other sort stores the
        /// secondary name and direction, and the last one wins if several exist.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                Properties.Settings.Default.LicenseOverviewViewModel_GroupSortName = CurrentGrouping;

                foreach (var sortDescription in licenses.SortDescriptions)
                {
                    if (sortDescription.PropertyName == CurrentGrouping)
                    {
                        Properties.Settings.Default.LicenseOverviewViewModel_GroupSortDirection = sortDescription.Direction.ToString();
                    }
                    else
                    {
                        Properties.Settings.Default.LicenseOverviewViewModel_SortName = sortDescription.PropertyName;
                        Properties.Settings.Default.LicenseOverviewViewModel_SortDirection = sortDescription.Direction.ToString();
                    }
                }

                Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }

        /// <summary>
        /// Callers set currentGrouping first, since the "None" test reads the field while the group
        /// description uses the argument.
        /// </summary>
        private void ConfigureGrouping(string grouping)
        {
            try
            {
                if (SupportedGroupings.Contains(grouping))
                {
                    ObservableCollection<GroupDescription> groupDescriptions = licenses.GroupDescriptions;

                    groupDescriptions.Clear();

                    if (currentGrouping != "None")
                    {
                        groupDescriptions.Add(new PropertyGroupDescription(grouping));
                    }
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }

        /// <summary>
        /// Sort rules are delegated to the SortDescriptions extension, which is given the previous
        /// secondary sort and the grouping. Every call persists settings, including calls made from
        /// the CurrentGrouping setter.
        /// </summary>
        private void ConfigureSorting(string sortingProperty, bool allowToggle)
        {
            try
            {
                licenses.SortDescriptions.ConfigureSorting(sortingProperty, allowToggle, currentSorting, currentGrouping);

                if (sortingProperty != currentGrouping)
                {
                    currentSorting = sortingProperty;
                }

                SaveSettings();

                OnPropertyChanged("Sorting");
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }

        /// <summary>
        /// Setting Handled stops the DataGrid's built-in column sort, so only the sort descriptions
        /// built here apply.
        /// </summary>
        private void ConfigureSorting(DataGridSortingEventArgs args)
        {
            try
            {
                string sortDescriptionMemberPath = args.Column.SortMemberPath;

                ConfigureSorting(sortDescriptionMemberPath, true);

                args.Handled = true;
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }

        private void DeleteExpiredBorrowedLicenses()
        {
            try
            {
                if (MessageBoxResult.Yes == UserInteraction.ShowMessageBox(Properties.Resources.LicenseOverviewViewModel_DeleteExpiredBorrowedLicenses_Do_you_really_want_to_delete_all_expired_borrowed_licenses_, Properties.Resources.LicenseOverviewViewModel_DeleteExpiredBorrowedLicenses_Delete_expired_borrowed_licenses, MessageBoxButton.YesNo, MessageBoxImage.Question))
                {
                    // Copies the local container list into a new list before passing it to the
                    // background operation.
                    var localContainers = new List<CmContainer>();
                    localContainers.AddRange(LicenseContainers.Instance.AllLocalContainers);

                    BackgroundOperations.DeleteExpiredBorrowedLicenses(localContainers, null);
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }

        /// <summary>
        /// Opens the page through Process.Start. Failures are logged and reported to the user in a
        /// message box.
        /// </summary>
        private void ShowServerSearchList()
        {
            const string url = "http://localhost:22352/configuration/server_search_list.html";

            try
            {
                Process.Start(new ProcessStartInfo(url));
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
                UserInteraction.ShowMessageBox("Failed to show CodeMeter Server Search List '" + url + "'.", "Failed to show CodeMeter Server Search List", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Copies the grid's selection delta onto the IsSelected flags. Items that are not
        /// LicenseViewModel are skipped and null arguments are ignored. Raising
        /// IsAnyLicenseSelected re-evaluates CopyTicketsCommand.
        /// </summary>
        private void UpdateLicenseSelection(SelectionChangedEventArgs selectionChangedEventArgs)
        {
            try
            {
                if (selectionChangedEventArgs != null)
                {
                    foreach (var addedItem in selectionChangedEventArgs.AddedItems)
                    {
                        LicenseViewModel addedLicenseViewModel = addedItem as LicenseViewModel;

                        if (addedLicenseViewModel != null)
                        {
                            addedLicenseViewModel.IsSelected = true;
                        }
                    }

                    foreach (var removedItem in selectionChangedEventArgs.RemovedItems)
                    {
                        LicenseViewModel removedLicenseViewModel = removedItem as LicenseViewModel;

                        if (removedLicenseViewModel != null)
                        {
                            removedLicenseViewModel.IsSelected = false;
                        }
                    }

                    OnPropertyChanged("IsAnyLicenseSelected");
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }
        #endregion

        #region INavigationAware

        /// <summary>
        /// A navigation reason starting with "/LicenseAlert" makes later alert prompts show without
        /// asking. Nothing resets this flag for the instance.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            try
            {
                // if we were triggered via a LicenseAlert
                object reason = navigationContext.Parameters["NavigationReason"];
                string navigationReason = reason as string;

                if (navigationReason != null)
                {
                    if (navigationReason.StartsWith("/LicenseAlert"))
                    {
                        showAlertsWithoutAskingUser = true;
                    }
                }            
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex);
            }
        }

        /// <summary>
        /// Returning true lets Prism reuse this existing instance for every navigation request to
        /// the view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        #endregion
    }
}
