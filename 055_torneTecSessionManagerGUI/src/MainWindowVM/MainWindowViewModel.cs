/*
 * Serves as the main window's DataContext, exposing booleans that enable tabs and switch between
 * the restricted and unrestricted banners, plus the window title and an admin-rights message. Each
 * bindable setter raises PropertyChanged only when the value really changes, so repeated
 * assignments cause no extra UI updates. Initialize builds the title once. The two
 * SetTabAccessibility methods are called around asynchronous work and leave the tab that owns the
 * work enabled. ShowRestrictedFunctionality sets the two banner flags from PreconditionValidator
 * so that they are always opposite.
 */
using System;
using System.ComponentModel;
using System.Text;
using torneTec.SessionManager;
using torneTec.SessionManager.ServiceSettings;
using torneTec.SessionManagerGUI.OS;
using torneTec.SessionManagerGUI.Properties;
using torneTec.SessionManagerGUI.UserMessages;
using torneTec.SessionManagerGUI.Validator;
using torneTec.SessionManagerInterfaces.Enums;
using torneTec.SessionManagerInterfaces.Exceptions;

namespace torneTec.SessionManagerGUI.MainWindowVM
{
    /// <summary>
    /// ViewModel for the manual user interface XAML file. Intended usage: set the DataContext property to an instance of this class.
    /// </summary>
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        #region fields
        /// <summary>
        /// The develop tab is hidden until something sets IsDevelopTabVisible to true.
        /// </summary>
        private bool isDevelopTabVisible;
        /// <summary>
        /// This flag and showNoRestriction start as false and true and are kept opposite by
        /// ShowRestrictedFunctionality.
        /// </summary>
        private bool showRestriction = false;
        private bool licenseViewEnabled = true;
        private bool diagnosticsViewEnabled = true;
        private bool installationSetViewEnabled = true;
        private bool matlabViewEnabled = true;
        private bool extensionViewEnabled = true;
        /// <summary>
        /// Starts empty and has only a private setter, so it changes only inside this class.
        /// </summary>
        private string adminModeAvailableMsg = string.Empty;
        private bool showNoRestriction = true;
        #endregion fields

        #region ctors

        public MainWindowViewModel()
        {
        }
        #endregion ctors
        #region internal

        /// <summary>
        /// Builds WindowTitle once and always returns true. WindowTitle raises no change
        /// notification, so a binding that reads it before this call keeps the old value.
        /// </summary>
        internal bool Initialize(InstallationSetServer sessionManager)
        {
            WindowTitle = BuildWindowTitle();
            return true;
        }
        #endregion internal

        #region properties
        public bool LicenseViewEnabled
        {
            get => licenseViewEnabled;
            set
            {
                // This equality guard, repeated in every bindable setter, avoids sending a
                // notification when the value is unchanged.
                if (value != licenseViewEnabled)
                {
                    licenseViewEnabled = value;
                    OnPropertyChanged(nameof(LicenseViewEnabled));
                }
            }
        }

        public bool DiagnosticsViewEnabled
        {
            get => diagnosticsViewEnabled;
            set
            {
                if (value != diagnosticsViewEnabled)
                {
                    diagnosticsViewEnabled = value;
                    OnPropertyChanged(nameof(DiagnosticsViewEnabled));
                }
            }
        }

        public bool InstallationSetViewEnabled
        {
            get => installationSetViewEnabled;
            set
            {
                if (value != installationSetViewEnabled)
                {
                    installationSetViewEnabled = value;
                    OnPropertyChanged(nameof(InstallationSetViewEnabled));
                }
            }
        }

        public bool MatlabViewEnabled
        {
            get => matlabViewEnabled;

            set
            {
                if (value != matlabViewEnabled)
                {
                    matlabViewEnabled = value;
                    OnPropertyChanged(nameof(MatlabViewEnabled));
                }
            }
        }

        public bool ExtensionViewEnabled
        {
            get => extensionViewEnabled;
            set
            {
                if (value != extensionViewEnabled)
                {
                    extensionViewEnabled = value;
                    OnPropertyChanged(nameof(ExtensionViewEnabled));
                }
            }
        }

        /// <summary>
        /// Picks one of two messages by HasUserAdminRights and puts Environment.UserName in quotes
        /// inside it.
        /// </summary>
        private string BuildAdminModeAvailableMsg()
        {
            string theMsg;
            if (PreconditionValidator.Instance.HasUserAdminRights)
            {
                theMsg = "The current account '" + Environment.UserName + "' has administrative privileges.";
            }
            else
            {
                theMsg = "The current account '" + Environment.UserName + "' has no administrative privileges (limited functionality).";
            }
            return theMsg;
        }

        /// <summary>
        /// Joins the ProductName and version resources with one space; for example, "Product" and
        /// "1.0" give "Product 1.0".
        /// </summary>
        private string BuildWindowTitle()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Resources.ProductName);
            builder.Append(" ");
            builder.Append(Resources.IM_TornetecProductVersion);
            return builder.ToString();
        }

        public string WindowTitle { get; private set; }

        public bool IsDevelopTabVisible
        {
            get => isDevelopTabVisible;
            set
            {
                if (value != isDevelopTabVisible)
                {
                    isDevelopTabVisible = value;
                    OnPropertyChanged(nameof(IsDevelopTabVisible));
                }
            }
        }

        public string AdminModeAvailableMsg
        {
            get => adminModeAvailableMsg;
            private set
            {
                if (value != adminModeAvailableMsg)
                {
                    adminModeAvailableMsg = value;
                    OnPropertyChanged(nameof(AdminModeAvailableMsg));
                }
            }
        }
        #endregion properties

        #region events
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion events

        #region public

        /// <summary>
        /// Does nothing when no handler is subscribed. It is public, so outside code can also raise
        /// notifications for this object.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion public
        #region internal methods

        /// <summary>
        /// The license tab stays enabled in both cases; for example, enabled set to false disables
        /// the other four tabs while the license action runs.
        /// </summary>
        internal void SetTabAccessibilityForAsyncLicenseActions(bool enabled)
        {
            this.LicenseViewEnabled = true;
            this.ExtensionViewEnabled = enabled;
            this.DiagnosticsViewEnabled = enabled;
            this.InstallationSetViewEnabled = enabled;
            this.MatlabViewEnabled = enabled;
        }

        /// <summary>
        /// The installation-set tab stays enabled and the other four follow enabled, which mirrors
        /// the license-action method.
        /// </summary>
        internal void SetTabAccessibilityForAsyncSessionManagerActions(bool enabled)
        {
            this.LicenseViewEnabled = enabled;
            this.ExtensionViewEnabled = enabled;
            this.DiagnosticsViewEnabled = enabled;
            this.InstallationSetViewEnabled = true;
            this.MatlabViewEnabled = enabled;
        }

        public bool ShowRestriction
        {
            get => showRestriction;
            set
            {
                if (value != showRestriction)
                {
                    showRestriction = value;
                    OnPropertyChanged(nameof(ShowRestriction));
                }
            }
        }

        public bool ShowNoRestriction
        {
            get => showNoRestriction;
            set
            {
                if (value != showNoRestriction)
                {
                    showNoRestriction = value;
                    OnPropertyChanged(nameof(ShowNoRestriction));
                }
            }
        }

        /// <summary>
        /// The banner flags are always set in pairs with opposite values. The setter order means
        /// the "no restriction" flag changes before the "restriction" flag.
        /// </summary>
        internal void ShowRestrictedFunctionality()
        {
            if (PreconditionValidator.Instance.HasRestrictions) { ShowNoRestriction = false; ShowRestriction = true; }
            else { ShowNoRestriction = true; ShowRestriction = false; }
        }
        #endregion internal methods
    }
}
