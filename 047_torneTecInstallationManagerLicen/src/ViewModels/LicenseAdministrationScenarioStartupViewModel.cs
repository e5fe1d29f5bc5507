using System;
using System.Collections.Generic;
using System.Windows.Input;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Regions;
using torneTec.InstallationManager.Licensing.Misc;
using torneTec.InstallationManager.Types;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// The start page of a license administration scenario: a row of views (its supported states)
    /// that NextCommand walks through in the scenario region, one view model per state.
    /// </summary>
    public abstract class LicenseAdministrationScenarioStartupViewModel : VisualUnitViewModel, INavigationAware
    {
        public const string ScenarioRegionName = "InstallationManager.MainView.Licensing.Administration";

        private List<string> supportedStates;

        protected LicenseAdministrationScenarioStartupViewModel()
        {
            NextCommand = new DelegateCommand(Next);
        }

        public virtual bool IsVisibleAdministrationSzenario => false;

        public ICommand NextCommand { get; }

        public int State { get; private set; }

        public List<string> SupportedStates => supportedStates ?? (supportedStates = GenerateSupportedStates());

        public object CurrentViewModel => GetViewModel(State);

        public string NextButtonDisplayString => GetNextButtonDisplayString(State, SupportedStates.Count);

        /// <summary>
        /// Result of the last check of the connection to the torneTec License Central.
        /// </summary>
        public bool TornetecServerAvailable { get; private set; }

        protected abstract object GetViewModel(int state);

        protected abstract List<string> GenerateSupportedStates();

        protected virtual string GetNextButtonDisplayString(int state, int stateCount)
        {
            return state == stateCount - 1 ? "Finish" : state == stateCount - 2 ? "Start" : "Next";
        }

        /// <summary>
        /// Back to the first state; the states are generated again.
        /// </summary>
        protected internal virtual void Reset()
        {
            State = 0;
            supportedStates = null;
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Checks the connection in the background; when it is there and navigateOnSuccess is set,
        /// the scenario moves on to the next state.
        /// </summary>
        protected void VerifyConnectionToTornetecServer(bool interactWithUserOnSuccess, bool interactWithUserOnFailure, bool navigateOnSuccess)
        {
            GatewayAccess.VerifyConnectionToTornetecServer(interactWithUserOnSuccess, interactWithUserOnFailure, (sender, args) =>
            {
                TornetecServerAvailable = args.Result is bool && (bool)args.Result;
                OnPropertyChanged(nameof(TornetecServerAvailable));
                if (TornetecServerAvailable && navigateOnSuccess)
                {
                    NextCommand.Execute(null);
                }
            });
        }

        private void Next()
        {
            if (State + 1 < SupportedStates.Count)
            {
                ServiceLocator.Current.GetInstance<IRegionManager>().RequestNavigate(ScenarioRegionName, new Uri(SupportedStates[State + 1], UriKind.Relative));
            }
            else
            {
                Reset();
                ServiceLocator.Current.GetInstance<IRegionManager>().RequestNavigate(ScenarioRegionName, new Uri(SupportedStates[0], UriKind.Relative));
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            int state = SupportedStates.IndexOf(navigationContext.Uri.OriginalString);
            if (state >= 0)
            {
                State = state;
                OnPropertyChanged(string.Empty);
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return SupportedStates.Contains(navigationContext.Uri.OriginalString);
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
