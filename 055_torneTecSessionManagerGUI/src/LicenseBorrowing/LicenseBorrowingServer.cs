/*
 * A single shared instance wraps every call to the borrowing server. Initialize writes a license
 * file that points at the configured server and port. The query, borrow and return methods then
 * pass that file's path to a short-lived LicBorrowLifeAccessor and convert its results into this
 * namespace's types. Initialize must run first, because the other methods read licBDatFile from
 * it. A connectivity check writes its own temporary license file for any server and port it is
 * given.
 */
using torneTec.SessionManagerGUI.FileAccessor;
using torneTec.SessionManagerGUI.LicBServerAccessor;
using torneTec.SessionManagerGUI.LicenseInfoView.LicenseBorrowing.TypeExtensions;
using torneTec.SessionManagerGUI.UserMessages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace torneTec.SessionManagerGUI.LicenseBorrowing
{
    internal class LicenseBorrowingServer
    {
        #region Private Static Fields

        private static LicenseBorrowingServer instance;

        #endregion Private Static Fields

        #region Constructors

        private LicenseBorrowingServer()
        {
        }

        #endregion Constructors

        #region Public Static Properties

        /// <summary>
        /// Created the first time it is read; later reads return the same instance.
        /// </summary>
        public static LicenseBorrowingServer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LicenseBorrowingServer();
                }

                return instance;
            }
        }

        #endregion Public Static Properties

        #region Fields

        /// <summary>
        /// Also used as the count of the fallback LicenseConfig and as the result of ReturnLicense
        /// when the accessor cannot start.
        /// </summary>
        internal const int DateTimeInvalid = -1;
        private const int LicenseInitFailed = -2;
        private FileInfo licBDatFile;

        /// <summary>
        /// Server and port copied from the configuration by Initialize; IsConnected probes with
        /// these values.
        /// </summary>
        private string fnlBorrowServer;
        private string fnlBorrowPort;

        #endregion Fields

        #region Internal Methods

        /// <summary>
        /// Resets both flags first. IsValid therefore becomes true again only if borrowing is
        /// configured and the license file is written without an exception. When borrowing is not
        /// configured, nothing is written and IsValid stays false.
        /// </summary>
        internal void Initialize(LicBorrowingConfiguration licBorrowingConfiguration)
        {
            WarningsAlreadyShown = false;
            IsValid = false;
            try
            {
                if (ApplicationState.Instance.IsConfiguredForLicenseBorrowing())
                {
                    fnlBorrowServer = licBorrowingConfiguration.GetServerName();
                    fnlBorrowPort = licBorrowingConfiguration.GetServerPort();
                
                    if (ApplicationState.Instance.TryGetAppDataLicBFolder(out DirectoryInfo appDataLicBFolder))
                    {
                        licBDatFile = new FileInfo(Path.Combine(appDataLicBFolder.FullName, Properties.Resources.TempLicenseDatFile));
                    }
                    else
                    {
                        // A folder that cannot be used under application data is logged, and a
                        // temp path is used instead of failing.
                        MessageHandler.Instance.WriteToLog("Using temp instead appdata as creating LicB folder failed.", true);
                        licBDatFile = new FileInfo(NetLicenseFileAccessor.GetTempLicenseDatFile());
                    }

                    // Any existing file is deleted before the write, so it holds only the current
                    // server and port.
                    if (File.Exists(licBDatFile.FullName))
                    {
                        File.Delete(licBDatFile.FullName);
                    }

                    NetLicenseFileAccessor.Write(licBDatFile.FullName, fnlBorrowServer, fnlBorrowPort);
                    IsValid = true;
                }
            }
            catch (Exception e)
            {
                MessageHandler.Instance.WriteExceptionToLog("Could not initialize the license borrowing server instance.", e, true);
            }
        }

        #endregion Internal Methods

        #region Public Properties

        public bool IsValid { get; private set; }

        public KeyValuePair<string, bool> InvalidationCause { get; private set; }

        public bool WarningsAlreadyShown { get; set; }

        #endregion Public Properties

        #region Public Methods

        internal LicenseConfig GetLicenseInfo(string licenseName, string licenseVersion)
        {
            // The accessor is disposed when the using block ends on every path, including the
            // early return.
            using (LicBorrowLifeAccessor borrowLifeAcc = new LicBorrowLifeAccessor())
            {
                if (borrowLifeAcc.Initialize())
                {
                    LicBorrowLifeAccessor.LicenseConfig licConfig = borrowLifeAcc.GetLicenseInfo(licenseName, licenseVersion, licBDatFile.FullName);
                    return new LicenseConfig(licConfig.Name, licConfig.Version, licConfig.Count, licConfig.FlexError, licConfig.ErrorCode);
                }
            }

            // Returned when the accessor cannot initialize: empty name, version and flex error,
            // count DateTimeInvalid and error code -1.
            return new LicenseConfig("", "", DateTimeInvalid, "", -1);
        }

        internal Dictionary<string, LocalLicBInfo> GetLocalBorrowingInfoAsDictionary()
        {
            Dictionary<string, LocalLicBInfo> dict = new Dictionary<string, LocalLicBInfo>();

            List<LocalLicBInfo> localLicBInfos = GetLocalBorrowingInfo();

            foreach (LocalLicBInfo localLicBInfo in localLicBInfos)
            {
                // Indexer assignment means a later entry with the same license name replaces an
                // earlier one instead of throwing.
                dict[localLicBInfo.LicenseName] = localLicBInfo;
            }

            return dict;
        }

        /// <summary>
        /// Returns an empty list, not null, when the accessor cannot initialize.
        /// </summary>
        internal List<LocalLicBInfo> GetLocalBorrowingInfo()
        {
            List<LocalLicBInfo> retVal = new List<LocalLicBInfo>();

            using (LicBorrowLifeAccessor borrowLifeAcc = new LicBorrowLifeAccessor())
            {
                if (borrowLifeAcc.Initialize())
                {
                    List<LicBorrowLifeAccessor.BorrowInfo> li = borrowLifeAcc.GetLocalBorrowingState();

                    foreach (LicBorrowLifeAccessor.BorrowInfo bi in li)
                    {
                        retVal.Add(new LocalLicBInfo(bi.LicenseName, bi.StartDate, bi.EndDate));
                    }
                }
                else
                {
                    MessageHandler.Instance.WriteToLog("Failed retrieving local borrowing information.", true);
                }
            }

            return retVal;
        }

        internal bool BorrowLicense(string licenseName, string licenseVersion, bool isRenewable, DateTime? renewUntilDate, DateTime? expirationDate, out string lastErrorMessage, out int lastErrorCode)
        {
            lastErrorMessage = string.Empty;
            lastErrorCode = 0;
            StringBuilder sb = new StringBuilder();
            bool retVal = true;
            using (LicBorrowLifeAccessor borrowLifeAcc = new LicBorrowLifeAccessor())
            {
                if (borrowLifeAcc.Initialize())
                {
                    // Only one date is used: renewUntilDate for renewable borrows and
                    // expirationDate otherwise. If the chosen date is null, no borrow call is made
                    // and the method returns true with an empty message.
                    if (isRenewable)
                    {
                        // The && short-circuits, so BorrowLicenseObject runs only when the date
                        // has a value. The date is passed as the string produced by
                        // ShortDate2FlexFormatString.
                        if (renewUntilDate.HasValue && borrowLifeAcc.BorrowLicenseObject(licenseName, licenseVersion, licBDatFile.FullName, renewUntilDate.Value.ShortDate2FlexFormatString()) != true)
                        {
                            retVal = false;
                            sb.AppendLine(borrowLifeAcc.Error);
                            sb.AppendLine("Failed to renew: " + licenseName + " " + licenseVersion + " " + renewUntilDate.Value.ShortDate2FlexFormatString() + ".");
                            lastErrorCode = borrowLifeAcc.LastErrorCode;
                        }
                    }
                    else
                    {
                        if (expirationDate.HasValue && borrowLifeAcc.BorrowLicenseObject(licenseName, licenseVersion, licBDatFile.FullName, expirationDate.Value.ShortDate2FlexFormatString()) != true)
                        {
                            retVal = false;
                            sb.AppendLine(borrowLifeAcc.Error);
                            sb.AppendLine("Failed to borrow: " + licenseName + " " + licenseVersion + " " + expirationDate.Value.ShortDate2FlexFormatString() + ".");
                            lastErrorCode = borrowLifeAcc.LastErrorCode;
                        }                       
                    }
                }
                else
                {
                    // When initialization fails, the accessor's error text and code are still
                    // reported through the out parameters.
                    retVal = false;
                    sb.AppendLine(borrowLifeAcc.Error);
                    sb.AppendLine("Expiration date was not provided by user or was not valid.");
                    lastErrorCode = borrowLifeAcc.LastErrorCode;
                    MessageHandler.Instance.WriteToLog("Failed retrieving local borrowing information.", true);
                }
            }

            // Lines are joined in order: the accessor error first, then the summary line.
            lastErrorMessage = sb.ToString();
            return retVal;
        }

        /// <summary>
        /// On success it returns the accessor's own result directly; it returns DateTimeInvalid
        /// only when initialization fails.
        /// </summary>
        internal int ReturnLicense(string licenseName)
        {
            int retVal = DateTimeInvalid;
            using (LicBorrowLifeAccessor borrowLifeAcc = new LicBorrowLifeAccessor())
            {
                if (borrowLifeAcc.Initialize())
                {
                    return borrowLifeAcc.ReturnBorrowedLicense(licenseName, string.Empty, licBDatFile.FullName);
                }
                else
                {
                    MessageHandler.Instance.WriteToLog("Failed to initialize LicB life accessor fore license: " + licenseName, true);
                }
            }

            return retVal;
        }

        internal List<UserConfig> GetFNLServerUsage()
        {
            LicBorrowLifeAccessor borrowLifeAcc = new LicBorrowLifeAccessor();
            List<UserConfig> retList = new List<UserConfig>();
            if (borrowLifeAcc.Initialize())
            {
                // Usage is queried through the configured license file, so the result reflects the
                // server set by the last Initialize.
                List<LicBorrowLifeAccessor.UserConfig> userConfigs = borrowLifeAcc.GetOverallUsageUsingLmstat(licBDatFile.FullName);
                foreach (LicBorrowLifeAccessor.UserConfig userConfig in userConfigs)
                {
                    retList.Add(new UserConfig(userConfig.UserName, userConfig.Host, userConfig.LicenseName, userConfig.StartDate, userConfig.EndDate, userConfig.FlexError));
                }
            }

            return retList;
        }

        /// <summary>
        /// Works on any server and port, not only the configured ones. It asks for availability of
        /// a placeholder license and judges only by the two connection error flags, so any other
        /// error still counts as connected.
        /// </summary>
        internal bool Connected(string server, string port)
        {
            // test connectivity using temp Lic.dat
            bool retVal = false;
            using (LicBorrowLifeAccessor borrowLifeAcc = new LicBorrowLifeAccessor())
            {
                if (borrowLifeAcc.Initialize())
                {
                    string temp = NetLicenseFileAccessor.GetTempLicenseDatFile();
                    // A separate temporary file is used so that the probe does not overwrite
                    // licBDatFile.
                    NetLicenseFileAccessor.Write(temp, server, port);

                    borrowLifeAcc.IsAvailable("dummyLic", "1.0", temp);

                    retVal = !borrowLifeAcc.IsErrorLicenseServerDown;
                    retVal &= !borrowLifeAcc.IsErrorCannotConnectLicenseServer;

                    // Failing to delete the file is only logged and does not change the result.
                    try
                    {
                        File.Delete(temp);
                    }
                    catch (Exception e)
                    {
                        MessageHandler.Instance.WriteExceptionToLog("Failed deleting temp file used for LicB server ping: " + temp, e, true);
                    }
                }
                else
                {
                    retVal = false;
                    MessageHandler.Instance.WriteToLog("LicBServer ping failed. Server: " + server + " Port: " + port, false);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Rereads server and port from the application's current configuration and rewrites the
        /// license file, for example after the settings were saved.
        /// </summary>
        internal void ReInitialize()
        {
            Initialize(ApplicationState.Instance.LicenseBorrowingConfig);
        }

        #endregion Public Methods

        #region Public Properties

        //check if borrow server can be connected
        public bool IsConnected
        {
            // Each read runs a full probe, including writing and deleting a temporary file.
            get { return Connected(fnlBorrowServer, fnlBorrowPort); }
        }

        #endregion Public Properties
       
    }
}
