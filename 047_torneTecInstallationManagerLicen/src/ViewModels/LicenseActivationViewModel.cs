/*
 * Supplies the activation scenario's finish-page title and clears its outcome when the scenario
 * restarts.
 */
using torneTec.InstallationManager.Licensing.Properties;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// The pages after the start page of the licence activation scenario.
    /// </summary>
    public class LicenseActivationViewModel : LicenseAdministrationScenarioViewModel
    {
        public LicenseActivationViewModel(LicenseAdministrationScenarioStartupViewModel parentViewModel)
            : base(parentViewModel)
        {
        }

        public override string DisplayNameFinish => Resources.LicenseActivationViewModel_DisplayName;

        /// <summary>
        /// Returns the page to its unfinished state: empty result text, no failure, not finished.
        /// Each of these raises its change notification.
        /// </summary>
        protected internal override void Reset()
        {
            Result = string.Empty;
            Failed = false;
            Finished = false;
        }
    }
}
