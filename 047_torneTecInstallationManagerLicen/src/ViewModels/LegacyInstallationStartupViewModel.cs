using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using torneTec.InstallationManager.Licensing.Misc;
using torneTec.InstallationManager.Licensing.Properties;
using torneTec.InstallationManager.Types;
using Prism.Regions;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// ViewModel for the legacy installation scenario.
    /// </summary>
    [Export(typeof(VisualUnitViewModel))]
    [Export(typeof(LegacyInstallationStartupViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class LegacyInstallationStartupViewModel : LicenseAdministrationScenarioStartupViewModel, IConfirmNavigationRequest
    {
        #region fields

        /// <summary>
        /// Created on first use by the LegacyInstallationViewModel property, with this instance
        /// passed to it.
        /// </summary>
        private LegacyInstallationViewModel legacyInstallationViewModel;

        private LicenseInfoSource licenseInfoSource;

        #endregion fields

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyInstallationStartupViewModel"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "No property reads.")]
        public LegacyInstallationStartupViewModel()
        {
        }

        #endregion constructors
        #region properties

        /// <summary>
        /// Gets the display name of the legacy installation scenario.
        /// </summary>
        public override string DisplayName
        {
            get { return Resources.LegacyInstallationStartupViewModel_DisplayName; }
        }

        /// <summary>
        /// Gets the description of the legacy installation scenario.
        /// </summary>
        public override string Description
        {
            get { return Resources.LegacyInstallationStartupViewModel_Description; }
        }

        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode", Justification = "Public interface")]
        private LegacyInstallationViewModel LegacyInstallationViewModel
        {
            get { return legacyInstallationViewModel ?? (legacyInstallationViewModel = new LegacyInstallationViewModel(this)); }
        }

        /// <summary>
        /// Gets a value indicating if this license administration scenario is visible within the administration container.
        /// </summary>
        public override bool IsVisibleAdministrationSzenario
        {
            get { return true; }
        }

        public LicenseInfoSource LicenseInfoSource
        {
            get
            {
                return licenseInfoSource;
            }

            set
            {
                if (value != licenseInfoSource)
                {
                    licenseInfoSource = value;

                    // Notifies every property because the source decides which states
                    // GenerateSupportedStates returns.
                    OnPropertyChanged(string.Empty);
                }
            }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// Generates associated view modelss.
        /// </summary>
        /// <param name="state">View/view model state.</param>
        /// <returns>View model</returns>
        protected override object GetViewModel(int state)
        {
            // State 0 (the start view) binds to this instance; every later state binds to the
            // shared legacy view model.
            if (state == 0)
            {
                return this;
            }

            return LegacyInstallationViewModel;
        }

        /// <summary>
        /// Generates the supported license scenatio states.
        /// </summary>
        /// <returns>Supported states</returns>
        protected override List<string> GenerateSupportedStates()
        {
            switch (LicenseInfoSource)
            {
                case LicenseInfoSource.Container:
                    return new List<string>
                    {
                        "LegacyInstallationStartView",
                        "LegacyInstallationChooseLicensesView",
                        "LegacyInstallationFinishView"
                    };
                case LicenseInfoSource.Ticket:
                    return new List<string>
                    {
                        "LegacyInstallationStartView",
                        "LegacyInstallationChooseTicketsView",
                        "LegacyInstallationFinishView"
                    };
            }
            // A source that is neither Container nor Ticket yields no states.
            return null;
        }

        /// <summary>
        /// Called when navigation is requested for the license administration.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected internal override sealed void Reset()
        {
            base.Reset();

            LegacyInstallationViewModel.Reset();
        }

        /// <summary>
        /// Gets the text displayed on the next button.
        /// </summary>
        /// <param name="state">View/view model state.</param>
        /// <param name="stateCount">View/view model state count.</param>
        /// <returns>Display string</returns>
        protected override string GetNextButtonDisplayString(int state, int stateCount)
        {
            // With three states this is state 1, the step before finish, which starts generation;
            // it is labelled "Next" and not with the base text.
            if (state == stateCount - 2)
            {
                return "Next";
            }

            return base.GetNextButtonDisplayString(state, stateCount);
        }

        /// <summary>
        /// Inquires permission to navigate either internally or externally from this instance.
        /// </summary>
        /// <param name="navigationContext">navigation context</param>
        /// <param name="continuationCallback">Callback delegate used to resume execution of navigation.</param>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, System.Action<bool> continuationCallback)
        {
            // Entering the choose-licenses step needs the server. Navigation is cancelled first,
            // then the connection check runs.
            if (navigationContext.Uri.OriginalString == "LegacyInstallationChooseLicensesView" && TornetecServerAvailable == false)
            {
                continuationCallback.Invoke(false);
                VerifyConnectionToTornetecServer(false, true, true);
            }
            else
            {
                continuationCallback.Invoke(true);
            }
        }

        #endregion methods
    }
}
