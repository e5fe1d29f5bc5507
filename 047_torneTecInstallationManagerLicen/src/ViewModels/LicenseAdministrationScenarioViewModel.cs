/*
 * Base for the pages that follow a scenario's start page. It holds the start page view model it
 * belongs to and the shared outcome state (Failed, Finished, Result) that finish pages bind to.
 * Each setter raises PropertyChanged so bindings refresh. Subclasses supply the finish title and a
 * Reset that clears this state.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prism.Regions;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// A page after the start page of a license administration scenario.
    /// </summary>
    public abstract class LicenseAdministrationScenarioViewModel : INotifyPropertyChanged, INavigationAware
    {
        private bool failed;
        private bool finished;
        private string result = string.Empty;

        protected LicenseAdministrationScenarioViewModel(LicenseAdministrationScenarioStartupViewModel parentViewModel)
        {
            ParentViewModel = parentViewModel;
        }

        internal LicenseAdministrationScenarioStartupViewModel ParentViewModel { get; }

        public abstract string DisplayNameFinish { get; }

        public bool Failed
        {
            get { return failed; }
            set
            {
                failed = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set when the scenario's operation has completed (successfully or not).
        /// </summary>
        public bool Finished
        {
            get { return finished; }
            set
            {
                finished = value;
                OnPropertyChanged();
                // Only this setter announces Succeeded. A binding therefore sees the final
                // Succeeded value when Failed is set before Finished.
                OnPropertyChanged(nameof(Succeeded));
            }
        }

        public bool Succeeded => Finished && !Failed;

        /// <summary>
        /// The text shown on the finish page.
        /// </summary>
        public string Result
        {
            get { return result; }
            set
            {
                result = value;
                OnPropertyChanged();
            }
        }

        protected internal abstract void Reset();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters call this without
        /// arguments.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse the existing page instance for any navigation to
            // this view.
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
