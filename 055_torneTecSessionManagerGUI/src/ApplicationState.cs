/*
 * Holds process-wide state for the GUI behind one lazily created instance. This state covers
 * startup options parsed from the command line, settings loaded from the configuration file, the
 * session manager facade with its MATLAB integration manager, and the main window view model.
 * Shared folders under CommonApplicationData and the temp path are created on demand and granted
 * modify rights for everyone; the CommonApplicationData ones are cached in fields so later calls
 * reuse them. License borrowing readiness needs both a valid borrowing configuration and a minimum
 * file version of a backend DLL next to the executing assembly, and that answer is computed once
 * and cached. SessionManager must be assigned before InitializeModels, which throws otherwise.
 */
using torneTec.SessionManager;
using torneTec.SessionManager.Services;
using torneTec.SessionManager.ServiceSettings;
using torneTec.SessionManagerGUI.Config;
using torneTec.SessionManagerGUI.LicenseBorrowing;
using torneTec.SessionManagerGUI.Logging;
using torneTec.SessionManagerGUI.MainWindowVM;
using torneTec.SessionManagerGUI.OS;
using torneTec.SessionManagerGUI.UserMessages;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace torneTec.SessionManagerGUI
{
    /// <summary>
    /// a singleton class accessible by DI to store global state
    /// </summary>
    public class ApplicationState
    {
        /// <summary>
        /// Created on the first read of Instance and reused for the rest of the process; the
        /// constructor is private, so Instance is the only way to obtain the object.
        /// </summary>
        private static ApplicationState instance = null;

        // pathProvider is initialized here, pathProvider will
        // start with os-paths, guess all paths. It must not load from file.
        // the overridden from config path is loaded in the first step
        // of ApplicationState because for loading from the config path
        // we need log at least file and maybe event acces and cannot call to
        // the instance of this method.
        private PathProvider pathProvider = new PathProvider();

        /// <summary>
        /// Captured once in the constructor from a process count; it is not refreshed if other
        /// instances start or exit later.
        /// </summary>
        private bool isSingletonApp;

        // Service providers
        private MatlabIntegrationManager matlabIntegrationManager;

        // Facade
        private InstallationSetServer sessionManager;

        // configuration of DSIM settings
        private IMConfiguration config = new IMConfiguration();

        // configuration of license borrowing: license borrowing can use two hosts LATH and
        // LATH Backup. Settings of the alternative host LATH Backup have to be stored in a
        // text file named LicenseBorrowConfig.txt in the CommonApplicationData folder.
        private bool? isConfiguredForLicenseBorrowing = null;

        // Folders
        private DirectoryInfo appDataConfigFolder = null;
        /// <summary>
        /// Each folder field stays null until its Try method succeeds once; a failed attempt leaves
        /// it null, so the next call tries again.
        /// </summary>
        private DirectoryInfo appDataLicBFolder = null;
        private DirectoryInfo appDataFolder = null;

        /// <summary>
        /// At Initialization, some "Autodiscovery"
        /// is applied to the global state
        /// whcich has do side-effects to the state.
        /// The state is designed to become instantiable.
        /// </summary>
        private ApplicationState()
        {
            // Undefined means no /OpenView or /ProgramFault argument selected a view; StartUp
            // overwrites this value.
            AppStartupView = ManagerViews.Undefined;

            RunningProgramsManager = RunningProgramsManager.Instance;
            // The white list comes from an embedded XML resource; XDocument.Parse throws if that
            // resource is not well-formed XML, which aborts construction so that instance stays
            // null.
            RunningProgramsManager.SetWhiteList(XDocument.Parse(Properties.Resources.ExecutableWhiteList));

            ProgramFaultFileName = string.Empty;
            OpenDumpInEditor = false;

            MainWindowViewModel = new MainWindowViewModel();

            // Counts processes sharing this process's name, including this one. With a single
            // instance running, Length is 1 and isSingletonApp is true; with a second copy already
            // open, Length is 2 and it becomes false.
            string appProcessName = Process.GetCurrentProcess().ProcessName;
            var processes = Process.GetProcessesByName(appProcessName);
            isSingletonApp = (processes.Length == 1) ? true : false;

            // Called last in the constructor, so AppDirLicUtil and AppDirBin read an initialized
            // provider once Instance has returned.
            pathProvider.Initialize();
        }

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static ApplicationState Instance
        {
            get
            {
                // The first caller builds the object and every later call returns the same
                // reference.
                if (instance == null)
                {
                    instance = new ApplicationState();
                }
                return instance;
            }
        }

        #region Host Managers

        internal RunningProgramsManager RunningProgramsManager { get; private set; }

        #endregion

        #region License Borrowing

        /// <summary>
        /// Stays null until IsConfiguredForLicenseBorrowing runs its first evaluation and the
        /// config folder is available.
        /// </summary>
        internal LicBorrowingConfiguration LicenseBorrowingConfig { get; private set; }

        /// <summary>
        /// returns true if the license borrowing configuration is valid and
        /// the required version of CmnDSNLBackendx86.dll is available.
        /// The result is evaluated once and cached.
        /// </summary>
        /// <returns></returns>
        internal bool IsConfiguredForLicenseBorrowing()
        {
            // isConfigured is the returned value; the nullable field is the cache that decides
            // whether the evaluation below runs at all.
            bool isConfigured = false;

            if (!isConfiguredForLicenseBorrowing.HasValue)
            {
                // The cache is set to false before any work, so an exception or a failed check
                // still leaves a definite false and later calls never evaluate again.
                isConfiguredForLicenseBorrowing = false;
                string resultMessage;

                try
                {
                    DirectoryInfo folder;

                    // The folder itself is not used further here; the call only has to succeed,
                    // creating Data\Config if needed, before the borrowing configuration is read.
                    if (TryGetAppDataConfigFolder(out folder))
                    {
                        LicenseBorrowingConfig = new LicBorrowingConfiguration();
                        LicenseBorrowingConfig.Initialize();
                        if (LicenseBorrowingConfig.IsValid)
                        {
                            MessageHandler.Instance.WriteToLog("LicB: LicenseBorrowingConfig IsValid success.", false);
                            if (GetIsRequiredFnlDllVersion())
                            {
                                MessageHandler.Instance.WriteToLog("LicB: isConfiguredForLicenseBorrowing success.", false);
                                isConfigured = true;
                                isConfiguredForLicenseBorrowing = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred in method torneTec.SessionManagerGUI.App.IsConfiguredForLicenseBorrowing: Could not evaluate configuration for license borrowing properly.", ex);
                }

                // The field always has a value at this point because it was assigned false before
                // the try block.
                resultMessage = isConfiguredForLicenseBorrowing.Value ? "License borrowing is initialized." : "License borrowing is not initialized.";
                SessionManagerLogging.WriteInfoLogEntry("Method torneTec.SessionManagerGUI.App.IsConfiguredForLicenseBorrowing: " + resultMessage);
            }
            else
            {
                // Later calls only read the cache: true when the first evaluation succeeded, false
                // otherwise.
                isConfigured = (isConfiguredForLicenseBorrowing == true);
            }
            return isConfigured;
        }

        /// <summary>
        /// CmnDSNLBackendx86.dll has to support setting a fingerprint.
        /// </summary>
        private bool GetIsRequiredFnlDllVersion()
        {
            bool hasRequiredVersion = false;
            try
            {
                //init FlexNetLifeAccessor and check file version, evaluate whether it is valid or not
                string mydllPath = Assembly.GetExecutingAssembly().Location;
                // The DLL is looked up beside the executing assembly, not on any search path; if
                // the file is missing, no version is read and the method returns false.
                string mydllFolder = Path.GetDirectoryName(mydllPath);
                string cmndsnlDllPath = Path.Combine(mydllFolder, "CmnDSNLBackendx86.dll");

                if (File.Exists(cmndsnlDllPath))
                {
                    try
                    {
                        Version cmndsnlDllPathVersion = GetDllVersion(cmndsnlDllPath);
                        Version cmndsnlDllRequiredVersion = new Version(1, 0, 0, 26);

                        hasRequiredVersion = cmndsnlDllPathVersion >= cmndsnlDllRequiredVersion;

                        // Logged at info level even when the version is below the minimum, so the
                        // found version is visible in the log either way.
                        MessageHandler.Instance.WriteToLog("FileVersion of CmnDSNLBackendx86.dll is : " + cmndsnlDllPathVersion.ToString(), false);
                    }
                    catch (Exception ex)
                    {
                        // Errors reading the version are logged and leave hasRequiredVersion
                        // false, so license borrowing is reported as not configured instead of
                        // failing.
                        MessageHandler.Instance.WriteExceptionToLog("Failed evaluating file version of CmnDSNLBackendx86.dll.", ex, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Initializing the FlexNetLifeAccessor failed.", ex, true);
            }
            return hasRequiredVersion;
        }

        /// <summary>
        /// Gets the version of the given dll. Throws an exception if dll can't be accessed.
        /// </summary>
        private Version GetDllVersion(string dllPath)
        {
            FileVersionInfo fileVersInfo = FileVersionInfo.GetVersionInfo(dllPath);
            return new Version(fileVersInfo.FileMajorPart, fileVersInfo.FileMinorPart, fileVersInfo.FileBuildPart, fileVersInfo.FilePrivatePart);
        }

        #endregion

        #region Folders

        internal bool TryGetAppDataConfigFolder(out DirectoryInfo configFolder)
        {
            bool result = false;
            configFolder = null;

            // Only the first successful call creates
            // CommonApplicationData\torneTec\InstallationManager\Data\Config and grants modify
            // rights; afterwards the cached DirectoryInfo is returned directly.
            if (appDataConfigFolder == null)
            {
                if (TryGetAppDataPath(out DirectoryInfo _appDataFolder))
                {
                    try
                    {
                        // CreateSubdirectory returns the existing directory when it is already
                        // present, so repeated application starts do not fail here.
                        var _appDataConfigFolder = _appDataFolder.CreateSubdirectory("Config");
                        SystemService.AddModifyRightForEveryone(_appDataConfigFolder);
                        // The cache is assigned only after the rights were granted, so an
                        // exception from AddModifyRightForEveryone leaves the field null and
                        // causes a retry on the next call.
                        appDataConfigFolder = _appDataConfigFolder;
                        configFolder = _appDataConfigFolder;
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        MessageHandler.Instance.WriteExceptionToLog("Failed to create config folder.", ex, true);
                        configFolder = null;
                        result = false;
                    }
                }
            }
            else
            {
                configFolder = appDataConfigFolder;
                result = true;
            }
            return result;
        }

        internal bool TryGetAppDataLicBFolder(out DirectoryInfo licBFolder)
        {
            bool result = false;
            licBFolder = null;

            // Same pattern as the config folder, for Data\LicB: create once, grant modify rights,
            // cache, and retry on later calls if creation failed.
            if (appDataLicBFolder == null)
            {
                if (TryGetAppDataPath(out DirectoryInfo _appDataFolder))
                {
                    try
                    {
                        var _appDataLicBFolder = _appDataFolder.CreateSubdirectory("LicB");
                        SystemService.AddModifyRightForEveryone(_appDataLicBFolder);
                        appDataLicBFolder = _appDataLicBFolder;
                        licBFolder = _appDataLicBFolder;
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        MessageHandler.Instance.WriteExceptionToLog("Failed to create LicB folder.", ex, true);
                        licBFolder = null;
                        result = false;
                    }
                }
            }
            else
            {
                licBFolder = appDataLicBFolder;
                result = true;
            }
            return result;
        }


        /// <summary>
        /// Unlike the Try methods, this has no catch and no cache. Every call creates or reuses
        /// %TEMP%\torneTec\SessionManager, grants modify rights on both levels, and lets any
        /// exception reach the caller.
        /// </summary>
        internal DirectoryInfo DemandSessionManagerTempFolder()
        {
            string tempPath = Path.GetTempPath();
            DirectoryInfo directoryObj = new DirectoryInfo(tempPath);

            var innerDataFolderObj = directoryObj.CreateSubdirectory("torneTec");
            SystemService.AddModifyRightForEveryone(innerDataFolderObj);
            var sessionManagerDataFolerObj = innerDataFolderObj.CreateSubdirectory("SessionManager");
            SystemService.AddModifyRightForEveryone(sessionManagerDataFolerObj);

            return sessionManagerDataFolerObj;
        }

        public bool TryGetAppDataPath(out DirectoryInfo dataFolder)
        {
            // Starts as true so that a cached folder is returned with success; only the catch
            // below turns it false.
            bool result = true;
            dataFolder = null;

            if (appDataFolder == null)
            {
                try
                {
                    string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    var directoryObj = new DirectoryInfo(appDataFolderPath);

                    var innerDataFolderObj = directoryObj.CreateSubdirectory("torneTec");
                    var managerDataFolderObj = innerDataFolderObj.CreateSubdirectory("InstallationManager");

                    // Only the innermost Data folder is cached; the torneTec and
                    // InstallationManager levels are created along the way but get no rights
                    // change here.
                    appDataFolder = managerDataFolderObj.CreateSubdirectory("Data");
                }
                catch (Exception ex)
                {
                    MessageHandler.Instance.WriteExceptionToLog("Failed to create data folder.", ex, true);
                    dataFolder = null;
                    result = false;
                }
            }
            // On failure appDataFolder is still null, so dataFolder comes back null together with
            // false.
            dataFolder = appDataFolder;
            return result;
        }

        #endregion

        #region startup parameters

        public bool IsSingletonApp {
            get {
                return isSingletonApp;
            }
        }

        /// <summary>
        /// Returns Path to concurrent licensing utility. Example format: C:\Program Files (x86)\torneTec\InstallationManager\LicBUtil\
        /// </summary>
        /// <returns></returns>
        public string AppDirLicUtil
        {
            get
            {
                return pathProvider.AppDirLicUtil;
            }
        }

        /// <summary>
        /// Returns the path to miscellaneous utilities used in the Installation Manager. Example format: C:\Program Files (x86)\torneTec\InstallationManager\Utilities\
        /// </summary>
        public string AppDirBin
        {
            get
            {
                return pathProvider.AppDirBin;
            }
        }

        /// <summary>
        /// Set the service-providing Facades. Scans the file system
        /// to provide shorthand references to useful entities.
        /// Should not succeed if the file structure is broken, but
        /// might also consist zero-references too.
        /// </summary>
        public InstallationSetServer SessionManager
        {
            get
            {
                return sessionManager;
            }
            internal set
            {
                sessionManager = value;
                // Assigning the facade also creates a new MatlabIntegrationManager from it,
                // keeping the two in step.
                matlabIntegrationManager = MatlabIntegrationManager.CreateInstance(value);
            }
        }
       
        /// <summary>
        /// Null until SessionManager is assigned for the first time.
        /// </summary>
        internal MatlabIntegrationManager MatlabIntegrationManager { get { return matlabIntegrationManager; } }

        public bool ShowHelp { get; private set; }

        public bool OpenDumpInEditor { get; set; }

        public bool ActionTrace { get; private set; }

        public bool Verbose { get; private set; }

        internal ManagerViews AppStartupView { get; set; }

        public enum ManagerViews
        {
            Undefined,
            InstallationSetView,
            DiagnosticsView,
            MatlabView,
            LicenseView,
            ProgramFaultView,
            HelpView,
            AppExtensionView
        };

        /// <summary>
        /// Empty unless a /ProgramFault: argument carried a file name.
        /// </summary>
        internal string ProgramFaultFileName { get; private set; }

        /// <summary>
        /// The StartUpEvent of the application.
        /// Can abort execution, when false is returned.
        /// Returns false for unknown or conflicting parameters
        /// </summary>
        /// <param name="cmdLineArgs"></param>
        /// <returns></returns>
        internal bool StartUp(string[] cmdLineArgs)
        {
            // Only /ExecuteSetupActions turns this false; unknown options are logged and ignored,
            // and an exception is logged without changing the value already reached.
            bool result = true;

            try
            {
                // The joined string is used only for the log entry and ends with a trailing space;
                // {"/Verbose", "/OpenView:MATLAB"} logs '/Verbose /OpenView:MATLAB '.
                string cmdLineArgsStr = string.Empty;
                if (cmdLineArgs != null)
                {
                    foreach (var arg in cmdLineArgs)
                    {
                        cmdLineArgsStr += arg;
                        cmdLineArgsStr += " ";
                    }
                }

                SessionManagerLogging.WriteInfoLogEntry(GetType(), "Start. Passed parameters: '" + cmdLineArgsStr + "'.", "StartUp");

                var programFaultParam = "/ProgramFault"; // Must be started with "/" or "-"
                var shouldShowSplashScreen = true;
                // Arguments are handled left to right, so when several /OpenView options are
                // passed, the last one decides AppStartupView.
                for (int iArg = 0; iArg < cmdLineArgs.Length; iArg++)
                {
                    string txt = cmdLineArgs[iArg];
                    switch (txt)
                    {
                        // Matching is exact: only the two listed spellings are accepted, so a
                        // mixed form such as /OpenView:matlab falls to the default branch and is
                        // logged as unknown.
                        case "/OpenView:InstallationSets":
                        case "/openview:installationsets":
                            AppStartupView = ManagerViews.InstallationSetView;
                            break;
                        case "/OpenView:Diagnostics":
                        case "/openview:diagnostics":
                            AppStartupView = ManagerViews.DiagnosticsView;
                            break;
                        case "/OpenView:Licensing":
                        case "/openview:licensing":
                            AppStartupView = ManagerViews.LicenseView;
                            break;
                        case "/OpenView:MATLAB":
                        case "/openview:matlab":
                            AppStartupView = ManagerViews.MatlabView;
                            break;
                        case "/ActionTrace":
                        case "/actiontrace":
                            ActionTrace = true;
                            break;
                        case "/Verbose":
                        case "/verbose":
                            Verbose = true;
                            break;
                        case "/ExecuteSetupActions":
                        case "/executeSetupActions":
                            {
                                // Shuts the WPF application down with exit code -1 and suppresses
                                // the splash screen; the loop still goes on through any remaining
                                // arguments.
                                result = false;
                                shouldShowSplashScreen = false; // Porbably running in the background during the installation. No need to show a splash screen and interact with the user.
                                var exitCode = -1; // An invalid state was detected.
                                SessionManagerLogging.WriteErrorLogEntry(GetType(), "The command line parameter 'ExecuteSetupActions' is not supported. Application will shutdown now.", "StartUp");
                                System.Windows.Application.Current.Shutdown(exitCode);
                                break;
                            }
                        default:
                            // The prefix test ignores case, unlike the cases above, so
                            // /programfault and /PROGRAMFAULT both select the fault view.
                            if (txt.StartsWith(programFaultParam, StringComparison.CurrentCultureIgnoreCase))
                            {
                                AppStartupView = ManagerViews.ProgramFaultView;
                                // A file name is taken only when a colon directly follows the
                                // prefix. For /ProgramFault:"C:\x.dmp", the 14 characters of
                                // prefix and colon are removed and quotes and spaces are trimmed,
                                // leaving C:\x.dmp. A bare /ProgramFault keeps
                                // ProgramFaultFileName empty.
                                if (txt.Length > programFaultParam.Length && txt[programFaultParam.Length] == ':')
                                {
                                    txt = txt.Remove(0, programFaultParam.Length + 1).Trim('"', ' ');
                                    ProgramFaultFileName = txt;
                                }
                            }
                            else
                            {
                                MessageHandler.Instance.WriteToLog("Unknown command line option: '" + cmdLineArgs[iArg] + "'.", false);
                            }
                            break;
                    }
                }

                // autoClose lets the splash close itself once the application has loaded; the
                // splash is skipped when setup actions were requested.
                if (shouldShowSplashScreen)
                {
                    var splashScreen = new System.Windows.SplashScreen("resources/Splashscreen.png");
                    splashScreen.Show(autoClose: true, topMost: true);
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(GetType(), true, ex, "StartUp");
            }

            SessionManagerLogging.WriteInfoLogEntry(GetType(), "End. Method will return '" + result.ToString() + "'.", "StartUp");

            return result;
        }

        #endregion // startup parameters

        #region Configuration

        /// <summary>
        /// Evaluate IMConfiguration from file, apply some settings
        /// if applicable.
        /// </summary>
        internal void EvalIMConfig()
        {
            var configFileAccessor = new IMConfigFileAccessor();
            // TryLoad writes config through an out parameter, so the field is replaced by whatever
            // it assigns even when it returns false. Only Verbose is copied, and only on success,
            // so if this runs after StartUp the file's setting overrides a /Verbose argument.
            if (configFileAccessor.TryLoad(out config))
            {
                Verbose = config.Verbose;
            }
        }

        /// <summary>
        /// These flags read the current config, which is the field's initial IMConfiguration until
        /// EvalIMConfig replaces it.
        /// </summary>
        public bool ShowDevelopTab
        {
            get
            {
                return config.ShowDevelopTab;
            }
        }

        public bool ShowLicenseTab
        {
            get
            {
                return config.ShowLicenseTab;
            }
        }

        public bool ShowLogFile
        {
            get
            {
                return config.ShowLogFile;
            }
        }

        #endregion

        #region MainWindowViewModel

        public  MainWindowViewModel MainWindowViewModel { get; private set; }

        internal void InitializeModels()
        {
            // SessionManager must have been assigned before this call; otherwise a
            // SessionManagerException is thrown and the view model is left uninitialized.
            if (SessionManager == null)
            {
                throw new torneTec.SessionManagerInterfaces.Exceptions.SessionManagerException("Precondition violation. SessionManager not available.");
            }

            MainWindowViewModel.Initialize(SessionManager);
        }

        #endregion // MainWindowViewModel
    }
}
