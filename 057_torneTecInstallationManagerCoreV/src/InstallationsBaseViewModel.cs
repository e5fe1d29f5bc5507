/*
 * Base view model of the installations views. At construction it asks the session manager from the
 * service locator for its installation sets and wraps each one in an InstallationViewModel. It
 * implements the Prism active-state contract. Every time IsActive is set, the derived class writes
 * its status bar text and then IsActiveChanged is raised.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CommonServiceLocator;
using Prism;
using torneTec.SessionManagerInterfaces;

namespace torneTec.InstallationManager.Core.ViewModels
{
    /// <summary>
    /// Base of the installations views: the installation sets of the session manager (resolved
    /// through the service locator) as InstallationViewModels, and the active state of the view.
    /// </summary>
    public abstract class InstallationsBaseViewModel : INotifyPropertyChanged, IActiveAware
    {
        private bool isActive;

        protected InstallationsBaseViewModel()
        {
            // The list is a snapshot taken at construction, and the service locator must already
            // be set up by then.
            foreach (IInstallationSet installationSet in ServiceLocator.Current.GetInstance<ISessionManager>().InstallationSets)
            {
                InnerCollection.Add(new InstallationViewModel(installationSet));
            }
        }

        protected ObservableCollection<InstallationViewModel> InnerCollection { get; } = new ObservableCollection<InstallationViewModel>();

        public bool IsActive
        {
            get { return isActive; }
            set
            {
                // The field is stored before WriteToStatusBar runs so the derived class sees the
                // new state; both steps happen on every set, even when the value is unchanged.
                isActive = value;
                WriteToStatusBar();
                IsActiveChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler IsActiveChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called for both activation and deactivation.
        /// </summary>
        protected abstract void WriteToStatusBar();

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
