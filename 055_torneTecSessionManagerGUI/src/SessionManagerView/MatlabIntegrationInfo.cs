using System.Windows;
using System.ComponentModel;
using torneTec.SessionManager;
using torneTec.SessionManagerGUI.UserMessages;
using torneTec.SessionManagerInterfaces.Enums;
using torneTec.SessionManagerInterfaces.Exceptions;
using torneTec.SessionManagerGUI.Properties;
using torneTec.Common.Matlab;

namespace torneTec.SessionManagerGUI.SessionManagerView
{
    /// <summary>
    /// Provides properties and operations of a matlab installation and its relation to an installation set to be displayed/ used at UI.
    /// </summary>
    public class MatlabIntegrationInfo : INotifyPropertyChanged
    {
        #region private fields

        private bool isMatlabInstallationConnectable = default(bool);

        // This is needed to make matlab integration info and the infos displayed actually followed the current activation state when activation/deactivation is triggered via the set signals
        // commands RestoreToFactorySetting and RemoveInstallationSet.
        private bool dynamicAspectsForbidMatlabConnection = default(bool);

        #endregion private fields

        #region construction and destruction

        public MatlabIntegrationInfo(string matlabPath, InstallationSetInfo installationSet)
        {
            this.InstallationSet = installationSet;
            // A null set is logged, not rejected; later members dereference InstallationSet and
            // would throw at that point.
            if (installationSet == null)
            {
                SessionManagerLogging.WriteErrorLogEntry("The initialization of a MatlabIntegrationInfo instance failed because the passed reference to InstallationSetInfo is null.");              
            }


            // The query, integration info and install service must all be non-null; construction
            // stops with an exception naming matlabPath as soon as one of them is missing.
            this.MatlabQuery = ApplicationState.Instance.MatlabIntegrationManager.CreateMatlabQuery();
            if (this.MatlabQuery == null)
            {
                throw new SessionManagerException("Error at constructor of torneTec.SessionManagerGUI.SessionManagerView.MatlabIntegrationInfo. "
                                                  + "Could not get a valid IMatlabQuery. "
                                                  + "Constructor parameter: matlabPath = '" + matlabPath + "'.");
            }
            else
            {
                this.MatlabIntegration = ApplicationState.Instance.MatlabIntegrationManager.MatlabIntegrationInfo;
                if (this.MatlabIntegration == null)
                {
                    throw new SessionManagerException("Error at constructor of torneTec.SessionManagerGUI.SessionManagerView.MatlabIntegrationInfo. "
                                                      + "Could not get a valid IMatlabIntegrationInfo. "
                                                      + "Constructor parameter: matlabPath = '" + matlabPath + "'.");
                }
            }

            this.InstallService = ApplicationState.Instance.MatlabIntegrationManager.CreateInstallService(matlabPath);
            if (this.InstallService == null)
            {
                throw new SessionManagerException("Error at constructor of torneTec.SessionManagerGUI.SessionManagerView.MatlabIntegrationInfo. "
                                                  + "Could not get a valid IInstallService. "
                                                  + "Constructor parameter: matlabPath = '" + matlabPath + "'.");
            }
        }
        #endregion construction and destruction
        #region internal properties

        internal InstallationSetInfo InstallationSet { get; private set; }
        internal IMatlabIntegrationInfo MatlabIntegration { get; private set; }
        internal IInstallService InstallService { get; private set; }
        internal IMatlabQuery MatlabQuery { get; private set; }
        #endregion internal properties
        #region properties

        /// <summary>
        /// Indicates if IsMatlabInstallationConnectable is true OR if there is no such information as SettingsMinimumMatlab20190a is not existent.
        /// </summary>
        public bool IsMatlabInstallationConnectable
        {
            get { return isMatlabInstallationConnectable; }
            internal set
            {
                if (this.isMatlabInstallationConnectable != value)
                {
                    isMatlabInstallationConnectable = value;
                    // See comments below at 'IsMatlabInstallationCurrentlyConnectable'
                    OnPropertyChanged("IsMatlabInstallationConnectable");
                    // The derived property depends on this one, so both names are raised to keep
                    // its binding up to date.
                    OnPropertyChanged("IsMatlabInstallationCurrentlyConnectable");
                }
            }
        }

        /// <summary>
        /// Indicates if the matlab version is connectable. A MATLAB installation is currently connectable, if the attribute 
        /// for version of connectablity (SettingsMinimumMatlab20190m) is not existent OR if it is existent and the referenced MATLAB is at least the (numerically valued) version.
        /// Example in XML: &lt;SettingsMinimumMatlab20190m&gt;MATLAB_R2019b&lt;/SettingsMinimumMatlab20190m&gt;
        /// </summary>
        public bool IsMatlabInstallationCurrentlyConnectable
        {
            // True only when the version allows it and no set-wide action is currently forbidding
            // a connection.
            get { return IsMatlabInstallationConnectable && !DynamicAspectsForbidMatlabConnection; }
        }

        internal bool DynamicAspectsForbidMatlabConnection
        {
            get { return this.dynamicAspectsForbidMatlabConnection; }

            set
            {
                if (this.dynamicAspectsForbidMatlabConnection != value)
                {
                    this.dynamicAspectsForbidMatlabConnection = value;
                    OnPropertyChanged("IsMatlabInstallationCurrentlyConnectable");
                }
            }
        }

        /// <summary>
        /// Indicates if the installation set has a matlab integration at activation time
        /// </summary>
        public bool HasMatlabIntegration
        {
            get
            {
                return InstallationSet.DependsOnMatlab;
            }
        }

        /// <summary>
        /// Indicates if the version of the installation set has a preferred MATLAB
        /// </summary>
        public bool HasPreferredMatlab
        {
            get
            {
                return InstallationSet.HasPreferredMatlab;
            }
        }


        /// <summary>
        /// Indicates if the MATLAB installation is preferred for the referenced installation set.</summary>
        public bool IsPreferred
        {
            get
            {
                return ApplicationState.Instance.MatlabIntegrationManager.IsPreferredMatlabInstallation(this.InstallationSet.RootDirectory, this.InstallService.MatlabRootFullPath);
                        
            }
            // Setting false does nothing; a preference is only replaced by choosing another
            // MATLAB.
            set
            {
                // Activation of an installation set
                if (value && !IsPreferred)
                {
                    // An already integrated MATLAB is made preferred without asking; otherwise the
                    // version-support dialog decides.
                    bool theInstallationSetIsIntegrated = IsIntegrated;
                    if (theInstallationSetIsIntegrated || ConfirmSwitchingToMatlab())
                    {
                        ApplicationState.Instance.MatlabIntegrationManager.SetPreferredMatlabInstallationAndSave(this.InstallationSet.RootDirectory, this.InstallService.MatlabRootFullPath);
                    }
                }
            }
        }

        /// <summary>
        /// Indicates if the MATLAB installation is integrated for the referenced installation set.
        /// </summary>
        public bool IsIntegrated
        {
            get
            {
                return ApplicationState.Instance.MatlabIntegrationManager.IsIntegrated(this.InstallationSet.RootDirectory, this.InstallService.MatlabRootFullPath);

            }
            set
            {
                if (IsIntegrated != value)
                {
                    // Removing an integration never asks for confirmation; only adding one goes
                    // through the support check.
                    if (!value || ConfirmSwitchingToMatlab())
                    {
                        if (value)
                        {
                            ApplicationState.Instance.MatlabIntegrationManager.AddIntegratedAndSave(this.InstallationSet.RootDirectory, this.InstallService.MatlabRootFullPath);
                        }
                        else
                        {
                            // The last argument is passed as true; its meaning lies in the
                            // manager.
                            ApplicationState.Instance.MatlabIntegrationManager.ClearIntegratedAndSave(this.InstallationSet.RootDirectory, this.InstallService.MatlabRootFullPath, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// MATLAB root folder.
        /// </summary>
        public string MatlabRootDirectory
        {
            get { return InstallService.MatlabRootFullPath; }
        }

        /// <summary>
        /// MATLAB release.
        /// </summary>
        public string Release
        {
            get
            {
                // An installation that fails verification shows an empty release instead of a
                // wrong one.
                if (InstallService.VerifyMatlabInstallation())
                {
                    return InstallService.MatlabRelease + " (" + (InstallService.IsNative64Bit ? "64 Bit" : "32 Bit") + ")";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// MATLAB environment.
        /// </summary>
        public string BitVersion { get; set; }

        #endregion properties
        #region events

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion events
        #region methods

        /// <summary>
        /// Checks if the user is allowed to switch to an unsupported matlab.
        /// </summary>
        /// <returns>true, if switching is permitted, otherwise false.</returns>
        private bool ConfirmSwitchingToMatlab()
        {
            MatlabVersionSupport matlabVersionSupport = ApplicationState.Instance.MatlabIntegrationManager.GetMatlabVersionSupport(this.InstallationSet.InstallationSet,this.InstallService);
            switch (matlabVersionSupport)
            {
                // NotSupported and any unknown value both refuse the switch; only
                // OfficiallySupported asks the user first.
                case MatlabVersionSupport.NotSupported:
                    // Switching not permitted (is handled by GUI design) 
                    return false;
                case MatlabVersionSupport.OfficiallySupported:
                    return MessageBoxResult.OK == MessageHandler.Instance.WriteToLogAndDisplay(Resources.SmView_OfficiallySupported, Resources.IM_CaptionInstallationManager, MessageBoxButton.OKCancel, MessageBoxImage.Information, false);
                case MatlabVersionSupport.Supported:
                    return true;
                default:
                    return false;
            }
        }

        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        internal void UpdateIsPreferred()
        {
            OnPropertyChanged("IsPreferred");
        }

        internal void UpdateIsIntegrated()
        {
            OnPropertyChanged("IsIntegrated");
        }
        #endregion methods

    }
}
