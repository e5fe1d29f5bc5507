/*
 * Drives the legacy installation steps by routing display values and navigation checks to one of
 * two strategies, container-based or ticket-based. The choice follows the parent's
 * LicenseInfoSource. Both strategies are created once in the constructor and kept for the view
 * model's lifetime, so switching the source and back keeps each strategy's state. Any property
 * change on the parent is announced again here as a change of all properties, which refreshes the
 * values taken from the strategy.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Prism.Commands;
using Prism.Regions;
using torneTec.InstallationManager.Licensing.Misc;
using torneTec.InstallationManager.Licensing.Models;
using torneTec.SessionManager;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    public sealed class LegacyInstallationViewModel : LicenseAdministrationScenarioViewModel, IConfirmNavigationRequest, INavigationAware
    {
        private readonly LegacyInstallationContainerBasedStrategy containerBasedLicenseInfo;
        private readonly LegacyInstallationTicketBasedStrategy ticketBasedLicenseInfo;

        public LegacyInstallationViewModel(LicenseAdministrationScenarioStartupViewModel parentViewModel) : base(parentViewModel)
        {
            containerBasedLicenseInfo = new LegacyInstallationContainerBasedStrategy();
            ticketBasedLicenseInfo = new LegacyInstallationTicketBasedStrategy();
            ParentViewModel.PropertyChanged += ParentViewModelOnPropertyChanged;
            // Enabled only while Succeeded is true.
            OpenFileExplorerCommand = (new DelegateCommand(OpenFilesInExplorer)).ObservesCanExecute(o => Succeeded);
        }

        public LicenseInfoSource LicenseInfoSource => ParentViewModel.LicenseInfoSource;
        public LegacyInstallationStrategy CurrentLegacyInstallationStrategy
        {
            get
            {
                switch (LicenseInfoSource)
                {
                    case LicenseInfoSource.Container:
                        return containerBasedLicenseInfo;
                    case LicenseInfoSource.Ticket:
                        return ticketBasedLicenseInfo;
                    default:
                        // Any source other than Container or Ticket gives null.
                        return null;
                }
            }
        }
        public LegacyInstallationTicketBasedStrategy TicketBasedStrategy => ticketBasedLicenseInfo;
        public LegacyInstallationContainerBasedStrategy ContainerBasedStrategy => containerBasedLicenseInfo;

        /// <summary>
        /// Replaces the base property with the concrete parent type; the as-cast gives null when
        /// the parent is of another type.
        /// </summary>
        internal LegacyInstallationStartupViewModel ParentViewModel => base.ParentViewModel as LegacyInstallationStartupViewModel;

        #region properties: view criteria

        public override string DisplayNameFinish => CurrentLegacyInstallationStrategy.DisplayNameFinish;
        public bool Failed => !CurrentLegacyInstallationStrategy.Succeeded;
        public bool Finished => CurrentLegacyInstallationStrategy.Finished;
        public string Result => CurrentLegacyInstallationStrategy.Result;

        public string LongDescriptionInstallationFile => string.Empty;

        public string LongDescriptionLicenseFile => string.Empty;

        public ICommand OpenFileExplorerCommand { get; }

        #endregion

        #region methods private

        private void ParentViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // An empty property name tells WPF bindings that all properties changed; this matters
            // because Failed, Finished, Result and the display name follow whichever strategy the
            // parent's source selects.
            OnPropertyChanged(string.Empty);
        }

        private void OpenFilesInExplorer()
        {
            try
            {
                // /select opens Explorer with the installation file highlighted in its folder; the
                // quotes keep a path with spaces in one piece.
                Process.Start("explorer.exe", $"/select,\"{CurrentLegacyInstallationStrategy.InstallationFilePath}\"");
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "OpenFilesInExplorer");
            }
        }

        #endregion

        #region methods internal

        internal protected override void Reset()
        {
            try
            {
                // Resets only the active strategy; the other one keeps its state.
                CurrentLegacyInstallationStrategy.Reset();
                OnPropertyChanged(string.Empty);
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "Reset");
            }
        }

        #endregion

        #region methods internal: IConfirmNavigationRequest

        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            try
            {
                // Passes the parent's NextCommand along; the ticket strategy hands it to file
                // generation as the command to run when finished.
                if (!CurrentLegacyInstallationStrategy.ConfirmNavigationRequest(navigationContext, ParentViewModel.NextCommand))
                {
                    continuationCallback(false);
                    return;
                }

                continuationCallback(true);
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "ConfirmNavigationRequest");
                // An exception cancels the navigation rather than letting it go ahead.
                continuationCallback(false);
            }
        }

        #endregion
    }
}
