using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using torneTec.InstallationManager.Core.Properties;
using torneTec.InstallationManager.ViewModels;
using torneTec.SessionManager;
using Prism.Commands;

namespace torneTec.InstallationManager.Core.ViewModels
{
    /// <summary>
    /// Provides visibility.
    /// </summary>
    public class InstallationsVisisbilityViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Items are added in the order Type, Version, State, Release, Path, and PropertyItems
        /// keeps this order for the dialog.
        /// </summary>
        readonly List<BoolPropertyViewModel> propertyItems = new List<BoolPropertyViewModel>();

        /// <summary>
        /// True while LoadSettings writes the stored values into the items.
        /// </summary>
        bool isLoading;

        #region Constructors and deconstructors
        /// <summary>
        /// Constructor
        /// </summary>
        public InstallationsVisisbilityViewModel()
        {
            // Every column starts visible. LoadSettings then overwrites all five values with the
            // stored ones.
            this.Type = new BoolPropertyViewModel("Type", true, "Type");
            this.propertyItems.Add(Type);
            this.Version = new BoolPropertyViewModel("Version", true, "Version");
            this.propertyItems.Add(Version);
            this.State = new BoolPropertyViewModel("State", true, "State");
            this.propertyItems.Add(State);
            this.Release = new BoolPropertyViewModel("Release", true, "Release");
            this.propertyItems.Add(Release);
            this.Path = new BoolPropertyViewModel("Path", true, "Path");
            this.propertyItems.Add(Path);
            this.ResetCommand = new DelegateCommand(Reset);
            // Must run after all five items exist, since LoadSettings writes to each of them.
            this.LoadSettings();
            foreach (var item in this.propertyItems)
            {
                var notifier = item as INotifyPropertyChanged;
                if (notifier != null)
                {
                    notifier.PropertyChanged += (s, e) =>
                    {
                        if (!this.isLoading)
                        {
                            this.SaveSettings();
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Decosntructor
        /// </summary>
        ~InstallationsVisisbilityViewModel()
        {
            // SaveSettings also runs whenever a column value changes. This finalizer runs on the
            // finalizer thread whenever the garbage collector collects the instance.
            this.SaveSettings();
        }
        #endregion


        #region Public

        /// <summary>
        /// Get installation type.
        /// </summary>
        public BoolPropertyViewModel Type
        {
            get;
        }

        /// <summary>
        /// Get installation version.
        /// </summary>
        public BoolPropertyViewModel Version
        {
            get;
        }

        /// <summary>
        /// Get installation state.
        /// </summary>
        public BoolPropertyViewModel State
        {
            get;
        }

        /// <summary>
        /// Get relase.
        /// </summary>
        public BoolPropertyViewModel Release
        {
            get;
        }

        /// <summary>
        /// Get installation path.
        /// </summary>
        public BoolPropertyViewModel Path
        {
            get;
        }

        /// <summary>
        /// Get all properties.
        /// </summary>
        public List<BoolPropertyViewModel> PropertyItems
        {
            get
            {
                return this.propertyItems;
            }
        }

        /// <summary>
        /// Get the command to reset to default values.
        /// </summary>
        public ICommand ResetCommand
        {
            get;
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool SupportsResetCommand => true;
        #endregion


        #region INotifyPropertyChanged
        /// <summary>
        /// Referenced when a property of the view model changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Signals that a property of the view model instance changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion


        #region Control Logic
        /// <summary>
        /// Load settings from disk.
        /// </summary>
        private void LoadSettings()
        {
            this.isLoading = true;
            try
            {
                // If reading any setting throws, the remaining values keep what they had and the
                // error is only logged.
                this.Type.Value = Settings.Default.InstallationOverview_Type_Visible;
                this.Version.Value = Settings.Default.InstallationOverview_Version_Visible;
                this.State.Value = Settings.Default.InstallationOverview_State_Visible;
                this.Release.Value = Settings.Default.InstallationOverview_Release_Visible;
                this.Path.Value = Settings.Default.InstallationOverview_Path_Visible;
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "LoadSettings");
            }
            finally
            {
                this.isLoading = false;
            }
        }

        /// <summary>
        /// Save settings to disk.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                Settings.Default.InstallationOverview_Type_Visible = this.Type.Value;
                Settings.Default.InstallationOverview_Version_Visible = this.Version.Value;
                Settings.Default.InstallationOverview_State_Visible = this.State.Value;
                Settings.Default.InstallationOverview_Release_Visible = this.Release.Value;
                Settings.Default.InstallationOverview_Path_Visible = this.Path.Value;
                // Saves every value in Settings.Default, not only the visibility flags.
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "SaveSettings");
            }
        }

        /// <summary>
        /// Reset to default settings (and load and save them).
        /// </summary>
        private void Reset()
        {
            // Restores every value in Settings.Default to its default, including the grouping and
            // sort settings of the overview. Only the visibility values are reloaded here.
            Settings.Default.Reset();
            LoadSettings();
        }
        #endregion
    }
}
