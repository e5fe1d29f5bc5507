/*
 * Builds the checkable license list for the container-based legacy installation wizard. Once the
 * user confirms, it requests installation and license files for the checked product codes.
 * Licenses are gathered from the LicenseContainers singleton into innerLicenseCollection, which
 * backs the Licenses view. UpdateInnerCollection rebuilds that list from scratch whenever the
 * singleton raises PropertyChanged or the local/LAN filter changes. The list control reports
 * selection through UpdateLicensesSelection, while checked state decides what is generated.
 * ConfirmNavigationRequest validates the input and starts generation; the base class's
 * GenerateLegacyInstallationFilesCompleted then writes the files and resumes navigation through
 * the passed command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Input;
using torneTec.InstallationManager.Licensing.Misc;
using torneTec.InstallationManager.Licensing.Models;
using torneTec.InstallationManager.Licensing.Properties;
using torneTec.SessionManager;
using torneTec.SessionManager.Licensing;
using Prism.Regions;
using MessageBox = System.Windows.MessageBox;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// ViewModel of the legacy installation.
    /// </summary>
    public sealed class LegacyInstallationContainerBasedStrategy : LegacyInstallationStrategy
    {
        #region fields

        /// <summary>
        /// Created lazily by Licenses, so a single view wraps innerLicenseCollection for the
        /// lifetime of this object.
        /// </summary>
        private ListCollectionView licenses;
        /// <summary>
        /// Backing store for the displayed licenses. It is cleared and refilled on each rebuild but
        /// never replaced, so the view built over it stays valid.
        /// </summary>
        private readonly ObservableCollection<LicenseViewModel> innerLicenseCollection = new ObservableCollection<LicenseViewModel>();
        /// <summary>
        /// Starts as true, so the constructor's first pass only shows licenses from local
        /// containers.
        /// </summary>
        private bool showLocalLicensesOnly = true;

        #endregion fields

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyInstallationContainerBasedStrategy"/> class.
        /// </summary>
        public LegacyInstallationContainerBasedStrategy()
        {
            // update when inner licenses collection changed
            innerLicenseCollection.CollectionChanged += (sender, args) => OnPropertyChanged("IsAnyLicenseAvailable");
            // Any PropertyChanged from the container singleton, whatever the property name,
            // triggers a full rebuild of the license list.
            LicenseContainers.Instance.PropertyChanged += LicenseContainersOnPropertyChanged;

            // Because showLocalLicensesOnly starts true, this branch is not taken at construction
            // and the list is built immediately from local containers; the branch mirrors the
            // logic in the ShowLocalLicensesOnly setter.
            if (!ShowLocalLicensesOnly && !LicenseContainers.Instance.LanContainersCollected)
            {
                LicenseContainers.Instance.Refresh(CmContainerLocation.LanAndLocal, false);
            }
            else
            {
                UpdateInnerCollection();
            }
        }

        #endregion constructors

        

        #region properties

        /// <summary>
        /// Returns the view used to display the licenses collection within a view.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode", Justification = "Public interface")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1306:FieldNamesMustBeginWithLowerCaseLetter", Justification = "By design.")]
        public override ICollectionView Licenses
        {
            get
            {
                if (licenses == null)
                {
                    licenses = new ListCollectionView(innerLicenseCollection);
                    // Clearing the current item means no license appears as current when the view
                    // is first bound.
                    licenses.MoveCurrentTo(null);
                }

                return licenses;
            }
        }

        internal List<LicenseViewModel> SelectedLicenses
        {
            // Each read filters the whole collection again and returns a new list snapshot, so
            // repeated reads repeat the scan.
            get { return innerLicenseCollection.Where(license => license.IsSelected).ToList(); }
        }

        internal List<LicenseViewModel> CheckedLicenses
        {
            get { return innerLicenseCollection.Where(license => license.IsChecked).ToList(); }
        }

        /// <summary>
        /// Indicates whether any licenses are available.
        /// </summary>
        public override Boolean IsAnyLicenseAvailable
        {
            get { return innerLicenseCollection.Count > 0; }
        }

        /// <summary>
        /// Indicates whether any licenses are selected.
        /// </summary>
        public override bool IsAnyLicenseSelected
        {
            // Recomputed on every read; UpdateLicensesSelection raises the change notification for
            // it after adjusting IsSelected flags.
            get { return SelectedLicenses.Count > 0; }
        }

        /// <summary>
        /// Gets/sets whether to show only local licenses are shown.
        /// </summary>
        public bool ShowLocalLicensesOnly
        {
            get
            {
                return showLocalLicensesOnly;
            }

            set
            {
                // Assigning the current value again does nothing, so no refresh or notification
                // fires.
                if (showLocalLicensesOnly != value)
                {
                    showLocalLicensesOnly = value;

                    // When switching to the LAN view before LAN containers were collected, a
                    // LAN-and-local refresh is requested instead of rebuilding now, and the
                    // rebuild then depends on LicenseContainersOnPropertyChanged. In every other
                    // case, including switching back to local only, the list is rebuilt from the
                    // containers already known.
                    if (!showLocalLicensesOnly && !LicenseContainers.Instance.LanContainersCollected)
                    {
                        LicenseContainers.Instance.Refresh(CmContainerLocation.LanAndLocal, false);
                    }
                    else
                    {
                        UpdateInnerCollection();
                    }

                    OnPropertyChanged("ShowLocalLicensesOnly");
                }
            }
        }

        #endregion properties

        #region methods

        private void UpdateInnerCollection()
        {
            try
            {
                // Clear raises CollectionChanged, which notifies IsAnyLicenseAvailable. The new
                // entries are fresh LicenseViewModel objects, so earlier selection and check
                // states are not carried over.
                innerLicenseCollection.Clear();
                innerLicenseCollection.AddRange(CollectLicenses());
                // An empty property name tells WPF bindings that every property of this object may
                // have changed.
                OnPropertyChanged(String.Empty);
            }
            catch (Exception ex)
            {
                // On failure the error is logged and the collection stays in whatever state it
                // reached, possibly empty.
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "UpdateInnerCollection");
            }
        }

        private ObservableCollection<LicenseViewModel> CollectLicenses()
        {
            var tempCollection = new ObservableCollection<LicenseViewModel>();

            try
            {
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "Start.", "CollectLicenses");

                var targetCollection = new ObservableCollection<LicenseViewModel>();

                // Local sources are added before LAN sources, so when a product code appears in
                // both, the grouping below keeps the local entry.
                AddLicenses(targetCollection, LicenseContainers.Instance.LocalTornetecAct);
                AddLicenses(targetCollection, LicenseContainers.Instance.LocalTornetecDongles);
                AddLicenses(targetCollection, LicenseContainers.Instance.LocalBorrowContainers);

                if (!ShowLocalLicensesOnly)
                {
                    AddLicenses(targetCollection, LicenseContainers.Instance.LanTornetecAct);
                    AddLicenses(targetCollection, LicenseContainers.Instance.LanTornetecDongles);
                }

                // Keeps one license per ProductCode: GroupBy orders groups by first appearance,
                // and the inner loop takes only the first element. Example: entries with codes 5
                // (local), 7 and 5 (LAN) give two groups, 5 and 7, and the local code 5 entry is
                // kept and marked checked.
                foreach (var newGroup in from license in targetCollection
                                         group license by license.ProductCode
                                             into newGroup
                                             select newGroup)
                {
                    foreach (var license in newGroup)
                    {
                        license.IsChecked = true;
                        tempCollection.Add(license);
                        break;
                    }
                }

                SessionManagerLogging.WriteInfoLogEntry(GetType(), "End.", "CollectLicenses");
            }
            catch (Exception ex)
            {
                // After an exception, the licenses already moved into tempCollection are still
                // returned.
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "CollectLicenses");
            }

            return tempCollection;
        }

        private void AddLicenses(ObservableCollection<LicenseViewModel> target, ObservableCollection<CmContainer> source)
        {
            try
            {
                foreach (var container in source)
                {
                    // Only entries from LicenseEntriesAccessibleOnly are considered, and codes in
                    // HiddenProductCodes are skipped. Each remaining entry gets its own new
                    // LicenseViewModel.
                    foreach (var licenseEntry in container.LicenseEntriesAccessibleOnly)
                    {
                        if (!HiddenProductCodes.Contains(licenseEntry.ProductCode))
                        {
                            target.Add(new LicenseViewModel(licenseEntry));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops adding from this source, but entries already added to target
                // stay there.
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "AddLicenses");
            }
        }

        /// <summary>
        /// Event handler if license containers have changed.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="propertyChangedEventArgs">args</param>
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "sender", Justification = "Event handler")]
        private void LicenseContainersOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The event's property name is ignored; every notification rebuilds the whole list.
            UpdateInnerCollection();
        }

        private void PerformFileCreation(ICommand executeCommandWhenFinished)
        {
            try
            {
                SessionManagerLogging.WriteInfoLogEntry(GetType(), "Start.", "PerformFileCreation");

                var productCodes = new List<uint>();

                // Only checked licenses count; selection has no effect on what is generated.
                foreach (var licenseViewModel in CheckedLicenses)
                {
                    productCodes.Add(licenseViewModel.WrappedItem.ProductCode);
                }

                // The completion callback, GenerateLegacyInstallationFilesCompleted in the base
                // class, writes the returned bytes to LicenseFilePath and InstallationFilePath,
                // sets Finished, and executes executeCommandWhenFinished.
                GatewayAccess.GenerateLegacyInstallationFiles(productCodes, TargetRelease.Release, executeCommandWhenFinished, GenerateLegacyInstallationFilesCompleted);

                SessionManagerLogging.WriteInfoLogEntry(GetType(), "End.", "PerformFileCreation");
            }
            catch (Exception ex)
            {
                // If starting the request throws, Succeeded is cleared, Finished stays unchanged
                // and the navigation command is not executed.
                Succeeded = false;
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "PerformFileCreation");
            }
        }

        /// <summary>
        /// Updates the selected licenses with the selected items in the give selection changed event args
        /// </summary>
        /// <param name="selectionChangedEventArgs">selection changed event args</param>
        protected override void UpdateLicensesSelection(SelectionChangedEventArgs selectionChangedEventArgs)
        {
            try
            {
                // A null argument is ignored, and no notification is raised.
                if (selectionChangedEventArgs != null)
                {
                    // set selected and unselected licenses
                    foreach (var selectedItem in selectionChangedEventArgs.AddedItems)
                    {
                        // Items of other types are skipped by the as-cast. IsSelected mirrors the
                        // list control's selection, so SelectedLicenses can be read without the
                        // control.
                        var licenseViewModel = selectedItem as LicenseViewModel;

                        if (licenseViewModel != null)
                        {
                            licenseViewModel.IsSelected = true;
                        }
                    }

                    foreach (var unselectedItem in selectionChangedEventArgs.RemovedItems)
                    {
                        var licenseViewModel = unselectedItem as LicenseViewModel;

                        if (licenseViewModel != null)
                        {
                            licenseViewModel.IsSelected = false;
                        }
                    }

                    // Raised so that ToggleSelectedLicensesCommand, which observes
                    // IsAnyLicenseSelected, re-evaluates whether it can execute.
                    OnPropertyChanged("IsAnyLicenseSelected");
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "UpdateLicensesSelection");
            }
        }

        /// <summary>
        ///     Rescans the license containers.
        /// </summary>
        protected override void Rescan()
        {
            // Emptying first clears the view and makes IsAnyLicenseAvailable false; the list is
            // filled again only when LicenseContainersOnPropertyChanged runs.
            innerLicenseCollection.Clear();

            if (ShowLocalLicensesOnly)
            {
                // can be refreshed locally only
                LicenseContainers.Instance.Refresh(CmContainerLocation.Local, false);
            }
            else
            {
                // refresh local and remote containers
                LicenseContainers.Instance.RefreshAll(false);
            }
        }

        /// <summary>
        /// Checks all displayed licenses.
        /// </summary>
        protected override void CheckAllLicenses()
        {
            try
            {
                foreach (var licenseViewModel in innerLicenseCollection)
                {
                    licenseViewModel.IsChecked = true;
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "CheckAllLicenses");
            }
        }

        /// <summary>
        /// Unchecks all displayed licenses.
        /// </summary>
        protected override void UncheckAllLicenses()
        {
            try
            {
                foreach (var licenseViewModel in innerLicenseCollection)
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
        /// Toggles the checked stated of currently selected licenses.
        /// If at least one license in the selection is not checked, then all selected licenses will be checked.
        /// Otherwise, if all license in the selection are checked, all licenses will be unchecked.
        /// </summary>
        protected override void ToggleSelectedLicenses()
        {
            try
            {
                // SelectedLicenses only holds selected items, so the IsSelected tests are always
                // true. Trace: a selection of one checked and one unchecked license gives
                // isAnyUnchecked true and areAllChecked false, so both become checked. An
                // all-checked selection gives isAnyUnchecked false, so all become unchecked.
                var isAnyUnchecked = SelectedLicenses.Any(licenseViewModel => licenseViewModel.IsSelected && licenseViewModel.IsChecked == false);
                var areAllChecked = SelectedLicenses.All(licenseViewModel => licenseViewModel.IsSelected && licenseViewModel.IsChecked);

                foreach (var selectedLicense in SelectedLicenses)
                {
                    selectedLicense.IsChecked = isAnyUnchecked && !areAllChecked;
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ToggleSelectedLicenses");
            }
        }

        /// <summary>
        /// Called when navigation away from the view is requested.
        /// </summary>
        /// <param name="navigationContext">navigation context</param>
        /// <param name="navigateToNextView">Command execute when next navigation step is valid.</param>
        /// <returns><c>true</c> if navigation is possible</returns>
        protected internal override bool ConfirmNavigationRequest(NavigationContext navigationContext, ICommand navigateToNextView)
        {
            // Only the step from the choose-licenses view to the finish view is intercepted, and
            // only while Finished is false; every other navigation is allowed at once.
            if (navigationContext.Uri.OriginalString == "LegacyInstallationFinishView"
                && navigationContext.NavigationService.Journal.CurrentEntry.Uri.OriginalString == "LegacyInstallationChooseLicensesView"
                && !Finished)
            {
                // A target release is required because its Release value is sent with the
                // generation request.
                if (TargetRelease == null)
                {
                    UserInteraction.ShowMessageBox(Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_SpecifydSPACERelease, Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_NodSPACEReleaseSelected, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return false;
                }

                // At least one license must be checked, since only checked licenses supply product
                // codes.
                if (CheckedLicenses.Count < 1)
                {
                    UserInteraction.ShowMessageBox(Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_SpecifyAtLeastOneLicense, Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_NoLicenseSelected, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return false;
                }

                var folderBrowserDialog = new FolderBrowserDialog
                {
                    Description = Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_SelectTargetFolder
                };

                // The last used folder is offered as the starting point only if it still exists.
                if (Directory.Exists(Settings.Default.RecentFolderPath))
                {
                    folderBrowserDialog.SelectedPath = Settings.Default.RecentFolderPath;
                }

                // Cancelling the dialog keeps the wizard on the current step without any message.
                if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                // The chosen folder is remembered in settings before the folder itself is checked.
                Settings.Default.RecentFolderPath = folderBrowserDialog.SelectedPath;

                var installationFilePath = Path.Combine(folderBrowserDialog.SelectedPath, "keys.dsp");
                var licenseFilePath = Path.Combine(folderBrowserDialog.SelectedPath, "license.dsp");

                // check if files already exists
                var installationFilePathExists = File.Exists(installationFilePath);
                var licenseFilePathExists = File.Exists(licenseFilePath);

                // Existing files are never overwritten; if either file is present, the user must
                // pick another folder.
                if (installationFilePathExists || licenseFilePathExists)
                {
                    UserInteraction.ShowMessageBox(String.Format(Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_FolderAlreadyContainsFiles, folderBrowserDialog.SelectedPath), Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_FilesAlreadyExist, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    return false;
                }

                // test for new file and delete it if successfully created
                try
                {
                    // Creating and then deleting an empty keys.dsp proves the folder is writable
                    // before the files are requested.
                    File.WriteAllText(installationFilePath, String.Empty);
                    File.Delete(installationFilePath);
                }
                catch (Exception ex)
                {
                    SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ConfirmNavigationRequest");
                    UserInteraction.ShowMessageBox(String.Format(Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_CanNotCreateFileInFolder, folderBrowserDialog.SelectedPath), Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_ErrorCreatingFile, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }

                // Any answer other than Yes, including closing the box, cancels the step.
                if (MessageBoxResult.Yes != UserInteraction.ShowMessageBox(Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_DoYouReallyWantToGenerateFiles, Resources.LegacyInstallationViewModel_ConfirmNavigationRequest_GenerateFiles, MessageBoxButton.YesNo, MessageBoxImage.Question))
                {
                    return false;
                }

                // The paths are stored before generation starts because the completion handler
                // writes to these properties.
                InstallationFilePath = installationFilePath;
                LicenseFilePath = licenseFilePath;

                PerformFileCreation(navigateToNextView);

                // Navigation is refused here and resumed later: the completion handler sets
                // Finished and executes navigateToNextView. When that navigation is requested
                // again, Finished is true, so the check above lets it through.
                return false;
            }

            return true;
        }
        #endregion methods
    }
}
