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

        protected internal abstract void Reset();

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
