using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using torneTec.InstallationManager.Licensing.Misc;
using torneTec.InstallationManager.Licensing.Properties;
using torneTec.SessionManager;
using Prism.Commands;
using Prism.Regions;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// Specifies the legacy installation strategy 
    /// </summary>
    public abstract class LegacyInstallationStrategy : INotifyPropertyChanged
    {
        #region fields
        private ListCollectionView releases;
        private readonly ObservableCollection<TornetecRelease> innerReleasesCollection = new ObservableCollection<TornetecRelease>();

        private TornetecRelease targetRelease;
        private string installationFilePath = string.Empty;
        private string licenseFilePath = string.Empty;
        private List<uint> hiddenProductCodes;
        private bool succeeded;
        private bool finished;
        private string result;
        #endregion fields

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyInstallationStrategy"/> class.
        /// </summary>
        protected LegacyInstallationStrategy()
        {
            UpdateLicenseSelectionCommand = new DelegateCommand<SelectionChangedEventArgs>(UpdateLicensesSelection);
            RescanCommand = new DelegateCommand(Rescan);
            // CanExecute follows PropertyChanged for the observed property, so derived classes
            // have to raise those names when the underlying state changes.
            ToggleSelectedLicensesCommand = new DelegateCommand(ToggleSelectedLicenses).ObservesCanExecute((o) => IsAnyLicenseSelected);
            CheckAllLicensesCommand = new DelegateCommand(CheckAllLicenses).ObservesCanExecute((o) => IsAnyLicenseAvailable);
            UncheckAllLicensesCommand = new DelegateCommand(UncheckAllLicenses).ObservesCanExecute((o) => IsAnyLicenseAvailable);

            // Newest release first; this order is the order shown in Releases.
            var list = new List<TornetecRelease>
            {
                new TornetecRelease("2017-A"),
                new TornetecRelease("2016-B"),
                new TornetecRelease("2016-A"),
                new TornetecRelease("2015-B"),
                new TornetecRelease("2015-A"),
                new TornetecRelease("2014-B"),
                new TornetecRelease("2014-A"),
                new TornetecRelease("2013-B"),
                new TornetecRelease("2013-A"),
                new TornetecRelease("2012-B", "torneTec Release 7.4")

            };

            innerReleasesCollection.AddRange(list);
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Contains the display name of the step finish inside a wizzard.
        /// </summary>
        public string DisplayNameFinish
        {
            get
            {
                if (Succeeded==false)
                {
                    return Resources.LegacyInstallationViewModel_Failed_DisplayName;
                }

                return Resources.LegacyInstallationViewModel_Finished_DisplayName; 
            }
        }

        protected internal bool Succeeded
        {
            get
            {
                return succeeded;
            }
            set
            {
                succeeded = value;
                OnPropertyChanged("Succeeded");
            }
        }

        protected internal bool Finished
        {
            get
            {
                return finished;
            }
            set
            {
                finished = value;
                OnPropertyChanged("Finished");
            }
        }

        protected internal string Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
                OnPropertyChanged("Result");
            }
        }

        /// <summary>
        /// Contains the display name of the choose licenses step inside a wizzard.
        /// </summary>
        public string DisplayNameChooseLicenses
        {
            get { return Resources.LegacyInstallationViewModel_ChooseLicenses_DisplayName; }
        }

        /// <summary>
        /// Contains the description of the choose licenses step inside a wizzard.
        /// </summary>
        public string LongDescriptionChooseLicenses
        {
            get { return Resources.LegacyInstallationViewModel_ChooseLicenses_Description; }
        }

        /// <summary>
        /// Contains a list of product codes which should not displayed as they aren't
        /// valid for torneTec releases.
        /// </summary>
        protected List<uint> HiddenProductCodes
        {
            // These codes are filtered out of the license lists in every derived strategy.
            get { return hiddenProductCodes ?? (hiddenProductCodes = new List<uint> { 3, 1, 2 }); }
        }

        /// <summary>
        /// Toggles the selection of selected licenses.
        /// </summary>
        public ICommand ToggleSelectedLicensesCommand { get; }
        /// <summary>
        /// Checks all displayed licenses.
        /// </summary>
        public ICommand CheckAllLicensesCommand { get; }
        /// <summary>
        /// Uncheck displayed licenses.
        /// </summary>
        public ICommand UncheckAllLicensesCommand { get; }
        /// <summary>
        /// Rescans the license containers.
        /// </summary>
        public ICommand RescanCommand { get; }
        /// <summary>
        /// Gets the selection changed command.
        /// </summary>
        public ICommand UpdateLicenseSelectionCommand { get; }

        /// <summary>
        /// The path of the file which should contain the generated torneTec files.
        /// </summary>
        public string InstallationFilePath
        {
            get { return installationFilePath; }
            protected set
            {
                installationFilePath = value;
                OnPropertyChanged(nameof(InstallationFilePath));
            }
        }

        /// <summary>
        /// The path of the file which should contain the generated torneTec files.
        /// </summary>
        public string LicenseFilePath
        {
            get { return licenseFilePath; }
            protected set
            {
                licenseFilePath = value;
                OnPropertyChanged(nameof(LicenseFilePath));
            }
        }

        /// <summary>
        /// Gets the view holding all available torneTec Releases.
        /// </summary>
        public ICollectionView Releases
        {
            get
            {
                if (releases == null)
                {
                    releases = new ListCollectionView(innerReleasesCollection);
                    // Leaves the view with no current release, so TargetRelease stays null until
                    // the user picks one.
                    releases.MoveCurrentTo(null);
                }

                return releases;
            }
        }

        /// <summary>
        /// Gets or sets the selected target release.
        /// </summary>
        public TornetecRelease TargetRelease
        {
            get { return targetRelease; }
            set
            {
                targetRelease = value;
                OnPropertyChanged(nameof(TargetRelease));
            }
        }

        /// <summary>
        /// Returns the view used to display the licenses collection within a view.
        /// </summary>
        public abstract ICollectionView Licenses
        {
            get;
        }

        /// <summary>
        /// Indicates whether any licenses are selected.
        /// </summary>
        public abstract bool IsAnyLicenseSelected
        {
            get;
        }

        /// <summary>
        /// Indicates whether any licenses are available.
        /// </summary>
        public abstract bool IsAnyLicenseAvailable
        {
            get;
        }
        #endregion properties

        #region events

        /// <summary>
        /// Notifies property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion events

        #region methods

        /// <summary>
        /// Triggers PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Property name, use nameOf operator</param>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Updates the selected licenses with the selected items in the give selection changed event args
        /// </summary>
        /// <param name="selectionChangedEventArgs">selection changed event args</param>
        protected abstract void UpdateLicensesSelection(SelectionChangedEventArgs selectionChangedEventArgs);

        protected void GenerateLegacyInstallationFilesCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            try
            {
                // Indices 3 to 6 must match the result array built by
                // GatewayAccess.GenerateLegacyInstallationFiles: call result, installation file
                // bytes, license file bytes, completion command.
                var objects = (object[])args.Result;
                var result = objects[3] as torneTec.SessionManager.CallResult;
                var installationFile = objects[4] as byte[];
                var licenseFile = objects[5] as byte[];
                var executeCommandWhenFinished = (ICommand)objects[6];

                var succeeded = result != null && result.Type == torneTec.SessionManager.CallResultType.Success;
                var filesCreated = installationFile != null && licenseFile != null;

                if (filesCreated && succeeded)
                {
                    // The license file is written first; if writing fails, the exception is
                    // logged, Finished stays false, and the wizard does not advance.
                    System.IO.File.WriteAllBytes(LicenseFilePath, licenseFile);
                    System.IO.File.WriteAllBytes(InstallationFilePath, installationFile);
                }
                else
                {
                    // The paths are cleared so the finish view shows no file location when nothing
                    // was written.
                    LicenseFilePath = string.Empty;
                    InstallationFilePath = string.Empty;
                }

                string resultText;

                if (succeeded)
                {
                    if (filesCreated)
                    {
                        resultText = Resources.GenerateLegacyInstallationFilesCompleted_Successfully;
                    }
                    else
                    {
                        resultText = Resources.GenerateLegacyInstallationFilesCompleted_Could_not_download_valid_license_files;
                    }
                }
                else
                {
                    resultText = torneTec.SessionManager.CallResult.GenerateMessageString(result, Resources.GenerateLegacyInstallationFilesCompleted_An_error_occurred, false);
                }

                // Success needs both a success result and both files; a success result without
                // files still counts as failed.
                Succeeded = succeeded && filesCreated;
                Finished = true;
                Result = resultText;
                OnPropertyChanged(string.Empty);
                // Advances the wizard to the finish view once the result is set.
                executeCommandWhenFinished.Execute(null);
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, nameof(GenerateLegacyInstallationFilesCompleted));
            }
        }
        /// <summary>
        /// Rescans the license containers.
        /// </summary>
        protected abstract void Rescan();

        /// <summary>
        /// Checks all displayed licenses.
        /// </summary>
        protected abstract void CheckAllLicenses();

        /// <summary>
        /// Unchecks all displayed licenses.
        /// </summary>
        protected abstract void UncheckAllLicenses();

        /// <summary>
        /// Toggles the checked stated of currently selected licenses.
        /// If at least one license in the selection is not checked, then all selected licenses will be checked.
        /// Otherwise, if all license in the selection are checked, all licenses will be unchecked.
        /// </summary>
        protected abstract void ToggleSelectedLicenses();

        /// <summary>
        /// Called when navigation away from the view is requested.
        /// </summary>
        /// <param name="navigationContext">navigation context</param>
        /// <param name="navigateToNextView">Command execute when next navigation step is valid.</param>
        /// <returns><c>true</c> if navigation is possible</returns>
        protected internal abstract bool ConfirmNavigationRequest(NavigationContext navigationContext, ICommand navigateToNextView);

        /// <summary>
        /// Called when navigation is requested.
        /// </summary>
        protected internal virtual void Reset()
        {
            // Fields are set directly, so no PropertyChanged is raised; bindings show the old
            // values until something notifies them.
            targetRelease = null;
            installationFilePath = string.Empty;
            licenseFilePath = string.Empty;
            finished = false;
            succeeded = false;
            result = string.Empty;
        }
        #endregion methods
    }
}
