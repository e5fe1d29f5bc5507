/*
 * Startup view model of the license activation scenario. It lists the four view states, serves
 * itself for state 0 and one lazily created activation view model for every later state. It also
 * blocks navigation into activation views while the server is unreachable.
 */
using torneTec.InstallationManager.Licensing.Properties;
using torneTec.SessionManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using Prism.Regions;
using Microsoft.Win32;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    public class LicenseActivationStartupViewModel : LicenseAdministrationScenarioStartupViewModel, IConfirmNavigationRequest, INavigationAware
    {
        private LicenseActivationViewModel licenseActivationViewModel;

        public LicenseActivationStartupViewModel()
        {
        }

        #region view help

        public override string DisplayName => Resources.LicenseActivationViewModel_DisplayName;
        public override string Description => Resources.LicenseActivationViewModel_LongDescription;
        public string Description2 => Resources.LicenseActivationViewModel_LongDescription2;
        /// <summary>
        /// Created on first access with this object as its parent; Reset and GetViewModel both go
        /// through this property, so either one may create the instance.
        /// </summary>
        private LicenseActivationViewModel LicenseActivationViewModel => licenseActivationViewModel ?? (licenseActivationViewModel = new LicenseActivationViewModel(this));
        public override bool IsVisibleAdministrationSzenario => true;

        #endregion

        #region methods

        protected override object GetViewModel(int state)
        {
            switch (state)
            {
                // State 0 is the start view, the first entry in the list from
                // GenerateSupportedStates.
                case 0:
                    return this;
                default:
                    return LicenseActivationViewModel;
            }
        }

        protected override List<string> GenerateSupportedStates()
        {
            // The order matters because GetViewModel maps by index; for example, state 2,
            // ChooseTargetContainerView, gets the activation view model.
            return new List<string> { "LicenseActivationStartView", "LicenseActivationEnterTicketsView", "ChooseTargetContainerView", "LicenseActivationFinishView" };
        }

        #endregion

        #region methods internal

        internal protected sealed override void Reset()
        {
            base.Reset();
            // Runs after the base reset; if the activation view model does not exist yet, this
            // call creates it first.
            LicenseActivationViewModel.Reset();
        }

        #endregion

        #region methods internal: IConfirmNavigationRequest

        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // Don't allow to go to ticket view when connection to server is down
            if (navigationContext.Uri.OriginalString.StartsWith("LicenseActivation") && !TornetecServerAvailable)
            {
                // The prefix matches the start, ticket-entry and finish views but not
                // ChooseTargetContainerView; the navigation is refused first, and then the
                // connection check runs again.
                continuationCallback(false);
                VerifyConnectionToTornetecServer(false, true, true);
                return;
            }
            // Every other navigation goes ahead.
            continuationCallback(true);
        }
        #endregion
    }
}
