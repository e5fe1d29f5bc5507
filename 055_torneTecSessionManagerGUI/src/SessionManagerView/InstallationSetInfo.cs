/*
 * Adapts one InstallationSet for binding. It passes most values straight through and derives
 * display text (version with a pre-release suffix, platform word length, activation text) and
 * button-enable flags. Each enable flag combines AllActionsDisabled, which is computed at
 * construction from admin rights and a pending reboot, with a capability of the set. When the
 * wrapped set implements INotifyPropertyChanged, its changes are relayed as a notification with an
 * empty name so that WPF re-reads every property. DependsOnMatlab is computed on first read and
 * cached. The activation text for some kinds looks at the other sets held by ApplicationState.
 */
using torneTec.SessionManager;
using torneTec.SessionManagerGUI.Utils;
using torneTec.SessionManagerGUI.UserMessages;
using torneTec.SessionManagerGUI.Validator;
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManagerInterfaces.Enums;
using System.Collections.Generic;
using System.ComponentModel;

namespace torneTec.SessionManagerGUI.SessionManagerView
{
    /// <summary>
    /// Provides properties and operations of an IInstallationSet to be displayed/used at UI.
    /// </summary>
    public class InstallationSetInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Every getter reads this wrapped set, so a null set makes them throw.
        /// </summary>
        private readonly InstallationSet installationSet = null;
        private bool allActionsDisabled = default(bool);
        private string annotation = default(string);
        /// <summary>
        /// Null means not computed yet; DependsOnMatlab fills it on first read.
        /// </summary>
        private bool? dependsOnMatlab = default(bool?);
        private bool isAnnotationReadOnly = default(bool);
        // This is for the case of RCP InstallationSets that depend on HIL to hide the RCP InstallationSet
        private bool hide = default(bool);

        #region Construction
        internal InstallationSetInfo(InstallationSet installationSet)
        {
            this.installationSet = installationSet;
            this.Hide = false;
            // Actions are disabled when the user lacks admin rights or a reboot is pending. This
            // is checked once here; afterwards only the internal setter changes it.
            this.AllActionsDisabled = !PreconditionRequest.Instance.HasUserAdminRights || PreconditionRequest.Instance.IsSystemRebootRequired;

            if (installationSet is INotifyPropertyChanged observableSet)
            {
                // Relays the wrapped set's notifications; a set that does not implement
                // INotifyPropertyChanged causes no automatic UI refresh.
                observableSet.PropertyChanged += this.InstallationSetPropertyChanged;
            }
        }
        #endregion

        #region Internal properties
        internal InstallationSet InstallationSet
        {
            get { return installationSet; }
        }

        internal bool AllActionsDisabled
        {
            get
            {
                return this.allActionsDisabled;
            }
            set
            {
                if (this.allActionsDisabled != value)
                {
                    this.allActionsDisabled = value;
                    // An empty property name makes WPF refresh all bindings, so every Is…Enabled
                    // flag is re-evaluated from the new value.
                    this.OnPropertyChanged(string.Empty);
                }
            }
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Flag if the Installation Set should be shown or if it is hidden by another installation set
        /// </summary>
        public bool Hide
        {
            get
            {
                return this.hide;
            }

            // No notification is raised, so the UI sees a new value only when a refresh with an
            // empty name or a rebuild happens.
            set
            {
                this.hide = value;
            }
        }

        /// <summary>
        /// See <c>IInstallationSet</c>.
        /// </summary>
        public string RootDirectory
        {
            get { return InstallationSet.RootDirectory; }
        }

        /// <summary>
        /// See <c>IInstallationSet</c>.
        /// </summary>
        public InstallationSetKind Type
        {
            get { return InstallationSet.Type; }
        }

        /// <summary>
        /// See <c>IInstallationSet</c>.
        /// </summary>
        public string DisplayName
        {
            get { return InstallationSet.DisplayName; }
        }

        /// <summary>
        /// A display name for the category. For example, "TargetLink" for InstallationSetKind.TargetLink.
        /// </summary>
        public string CategoryDisplayName
        {
            get { return Type.ToDisplayString(); }
        }

        /// <summary>
        /// See <c>IInstallationSet</c>.
        /// </summary>
        public string Version
        {
            get
            {
                // For example, version "1.2" with IsPreRelease set is shown as "1.2 pre-release".
                if (InstallationSet.IsPreRelease)
                {
                    return InstallationSet.Version + " pre-release";
                }
                return InstallationSet.Version;
            }
        }

        /// <summary>
        /// The word length of the targets supported by the installation set.
        /// </summary>
        public string Platform
        {
            get
            {
                // Ppc maps to "32 Bit", PpcX64 maps to "64 Bit", and any other platform type maps
                // to "--".
                switch (InstallationSet.PlatformType)
                {
                    case PlatformType.Ppc:
                        return "32 Bit";
                    case PlatformType.PpcX64:
                        return "64 Bit";
                    default:
                        return "--";
                }
            }
        }

        /// <summary>
        /// See <c>IInstallationSet</c>.
        /// </summary>
        public IEnumerable<IProduct> Products
        {
            get { return InstallationSet.Products; }
        }

        /// <summary>
        /// If any of the contained products depends on the installation of a MATLAB.
        /// </summary>
        public bool DependsOnMatlab
        {
            get
            {
                // On first read the cache is set to false, then to true at the first product that
                // depends on MATLAB, and the loop stops there. The cached value is not recomputed
                // later, even if Products changes.
                if (!this.dependsOnMatlab.HasValue)
                {
                    this.dependsOnMatlab = false;
                    foreach (IProduct product in InstallationSet.Products)
                    {
                        if (product.DependsOnMatlab)
                        {
                            this.dependsOnMatlab = true;
                            break;
                        }
                    }
                }
                return this.dependsOnMatlab.Value;
            }
        }

        /// <summary>
        /// Indicates if the version of the installation set has a preferred MATLAB
        /// </summary>
        public bool HasPreferredMatlab
        {
            get
            {
                // True only for the five kinds checked here, and only when that kind's version
                // check method returns false; every other kind gives false.
                if ((this.InstallationSet.Type == InstallationSetKind.Realtime) && !this.InstallationSet.IsRCPAndHILLess72())
                {
					return true;
                }
                else if ((this.InstallationSet.Type == InstallationSetKind.M) && !this.InstallationSet.IsMOCLess22())
                {
					return true;
                }
                else if ((this.InstallationSet.Type == InstallationSetKind.PythonExtension) && !this.InstallationSet.IsPyExtLess12())
                {
					return true;
                }
                else if ((this.InstallationSet.Type == InstallationSetKind.Automation) && !this.InstallationSet.IsAUDLess35())
                {
					return true;
                }
				else if ((this.InstallationSet.Type == InstallationSetKind.Synect) && !this.InstallationSet.IsSynectLess13())
				{
					return true;

				}
                return false;
            }
        }

        /// <summary>
        /// The annotation attribute as stored in the database.
        /// </summary>
        public string Annotation
        {
            get
            {
                return annotation;
            }
            set
            {
                // Raises a notification only on a real change, so assigning the same annotation
                // again does nothing.
                if (annotation != value)
                {
                    annotation = value;
                    OnPropertyChanged("Annotation");
                }
            }
        }

        /// <summary>
        /// See <c>Annotation</c>.
        /// </summary>
        public bool IsAnnotationReadOnly
        {
            get
            {
                return isAnnotationReadOnly;
            }
            set
            {
                if (isAnnotationReadOnly != value)
                {
                    isAnnotationReadOnly = value;
                    OnPropertyChanged("IsAnnotationReadOnly");
                }
            }
        }

        /// <summary>
        /// See <c>IInstallationSet</c>.
        /// </summary>
        public bool CanActivate
        {
            get
            {
                return InstallationSet.SupportsActivation;
            }
        }

        /// <summary>
        /// See <c>IInstallationSet</c>.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return InstallationSet.IsActive;
            }
        }

        /// <summary>
        /// See <c>ActiveToText()</c>.
        /// </summary>
        public string Active
        {
            get
            {
                return ActiveToText();
            }
        }

        /// <summary>
        /// If the activate button shall be enabled.
        /// </summary>
        public bool IsActivateEnabled
        {
            get
            {
                // Enabled only when actions are allowed, the set allows activation and it is not
                // active yet; deactivation below mirrors this with IsActive required.
                return !AllActionsDisabled && InstallationSet.AllowsActivation && !InstallationSet.IsActive;
            }
        }

        /// <summary>
        /// See <c>IInstallationSet</c>.
        /// </summary>
        public bool CanDeactivate
        {
            get
            {
                return InstallationSet.SupportsActivation;
            }
        }

        /// <summary>
        /// If the deactivate button shall be enabled.
        /// </summary>
        public bool IsDeactivateEnabled
        {
            get
            {
                return !AllActionsDisabled && InstallationSet.AllowsDeactivation && InstallationSet.IsActive;
            }
        }

        /// <summary>
        /// See <c>IInstallationSet</c>.
        /// </summary>
        public bool CanRestoreToFactorySettings
        {
            get
            {
                return InstallationSet.SupportsRestoreToFactorySettings;
            }
        }

        /// <summary>
        /// If the reset button shall be enabled.
        /// </summary>
        public bool IsResetToFactoryDefaultsEnabled
        {
            get
            {
                // This uses InstallationSet.CanRestoreToFactorySettings, while the
                // CanRestoreToFactorySettings property above returns
                // SupportsRestoreToFactorySettings.
                return !AllActionsDisabled && InstallationSet.CanRestoreToFactorySettings;
            }
        }

        /// <summary>
        /// See <c>IInstallationSet</c>.
        /// </summary>
        public bool CanRemove
        {
            get
            {
                return InstallationSet.CanRemove;
            }
        }

        /// <summary>
        /// If the remove button shall be enabled.
        /// </summary>
        public bool IsRemoveEnabled
        {
            get
            {
                return !AllActionsDisabled && InstallationSet.CanRemove;
            }
        }
        #endregion
        #region Public events

        /// <summary>
        /// The <c>PropertyChanged</c> event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public methods

        /// <summary>
        /// To simplify the handling of changes
        /// </summary>
        private void InstallationSetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays any change from the wrapped set as a refresh of every property.
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// To simplify the handling of changes
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        private string ActiveToText()
        {
            // TargetLink, M and Preconfigured sets take their text from the classic-set check,
            // which does not look at this set's own IsActive.
            switch (InstallationSet.Type)
            {
                case InstallationSetKind.TargetLink:
                case InstallationSetKind.M:
                case InstallationSetKind.Preconfigured:
                    return ActiveToTextForTlAndMoc();
            }

            // For all other kinds, a pending reboot overrides the yes/no answer.
            if (PreconditionValidator.Instance.IsSystemRebootRequired)
            {
                return "information not available: system reboot is pending.";
            }

            if (!InstallationSet.IsActive)
            {
                return "no";
            }
            return "yes";
        }

        private string ActiveToTextForTlAndMoc()
        {
            // Starts as "yes" and becomes the note only when an active Classic set exists, the
            // query returns a MATLAB root that is not blank, and the install service is created
            // and verifies. Any exception is logged and the result stays "yes".
            string theResult = "yes";

            if (IsTornetecClassicActive(out IInstallationSet classicInstallationSet))
            {
                string classicInstallationSetRootDirectory = classicInstallationSet.RootDirectory;

                var matlabQuery = ApplicationState.Instance.MatlabIntegrationManager.CreateMatlabQuery();
                try
                {

                    if (matlabQuery.GetMatlabInstallationForClassicTornetecInstallation(classicInstallationSetRootDirectory, out string matlabRootDirectory)
                     && !string.IsNullOrWhiteSpace(matlabRootDirectory))
                    {
                        var installService = ApplicationState.Instance.MatlabIntegrationManager.CreateInstallService(matlabRootDirectory);
                        if (installService != null && installService.VerifyMatlabInstallation())
                        {
                            theResult = string.Format("yes (Note: MATLAB {0} is associated with {1})",
                                                              installService.MatlabRelease,
                                                              classicInstallationSet.DisplayName);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    MessageHandler.Instance.WriteExceptionToLog("Failed to create user information regarding active TL / MOC.", ex);
                }
            }

            return theResult;
        }

        private bool IsTornetecClassicActive(out IInstallationSet classicInstallationSet)
        {
            classicInstallationSet = null;

            // The first active Classic set in the order of SessionManager.InstallationSets is
            // returned; any later ones are not checked.
            foreach (var theInstallationSet in ApplicationState.Instance.SessionManager.InstallationSets)
            {
                if (theInstallationSet.Type == InstallationSetKind.Classic
                    && theInstallationSet.IsActive)
                {
                    classicInstallationSet = theInstallationSet;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only delegates the call; the UI refreshes through the wrapped set's own PropertyChanged,
        /// if it raises one.
        /// </summary>
        internal void Remove()
        {
            InstallationSet.Remove();
        }
        #endregion
    }
}
