/*
 * Reads, edits and saves the license borrowing settings through one configuration accessor created
 * by its manager. After construction, Initialize loads the stored settings and sets IsValid. The
 * getters then return the values as stored strings, or as WPF colors built from four stored
 * strings each. The save methods write new values into the same accessor and persist them with its
 * Save call. A maintainer should call Initialize before relying on any getter, because the
 * constructor only creates an accessor and does not load it.
 */
using torneTec.SessionManagerGUI.LicBConfigManager;
using torneTec.SessionManagerGUI.UserMessages;
using System;
using System.Windows.Media;

namespace torneTec.SessionManagerGUI.LicenseBorrowing
{
    internal class LicBorrowingConfiguration
    {
        #region Fields

        /// <summary>
        /// Shared by every getter and save method, so an edit from one save method is included when
        /// any later save method persists the accessor.
        /// </summary>
        private ILicBConfigurationAccessor configAcc;
        /// <summary>
        /// Factory for the accessor; it is kept so that Initialize can create a new accessor each
        /// time it runs.
        /// </summary>
        private LicenseBorrowingConfigManager lbcm = new LicenseBorrowingConfigManager();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Leaves IsValid false until Initialize loads the settings successfully.
        /// </summary>
        internal LicBorrowingConfiguration()
        {
            IsValid = false;
            configAcc = lbcm.CreateConfigAccessor();
        }

        #endregion Constructors

        #region Internal Methods

        internal void Initialize()
        {
            try
            {
                // Replaces the accessor made in the constructor, so repeated calls start from a
                // newly loaded state rather than from earlier unsaved edits.
                configAcc = lbcm.CreateConfigAccessor();

                string message;
                bool retVal = configAcc.Load(out message);
                // Both must hold: the load must report success and the loaded content must pass
                // the accessor's own validity check.
                retVal &= configAcc.IsValid;

                IsValid = retVal;

                if (!IsValid)
                {
                    // The load message is logged only here, and only when validation fails; a
                    // successful load discards it.
                    MessageHandler.Instance.WriteToLog("License Borrowing Configuration not initialized for the following reason: " + message, false);
                }
            }
            catch (Exception ex)
            {
                // Any exception during creation or loading marks the configuration as not valid
                // instead of letting the exception reach the caller.
                MessageHandler.Instance.WriteExceptionToLog("Failed reading license borrowing config.", ex, true);
                IsValid = false;
            }
        }

        #endregion Internal Methods

        #region Properties

        internal bool IsValid { get; private set; }

        public ILicBConfigurationAccessor ConfigAccessor
        {
            get { return this.configAcc; }
        }

        #endregion Properties

        #region Public Methods

        internal string GetServerName()
        {
            return configAcc.ServerAddress;
        }

        internal string GetServerPort()
        {
            return configAcc.ServerPort;
        }

        internal Color GetExpiredFgColor()
        {
            return ArgbToColor(configAcc.ExpiredColorAlpha, configAcc.ExpiredColorRed, configAcc.ExpiredColorGreen, configAcc.ExpiredColorBlue);
        }

        internal string GetWarningDays()
        {
            return configAcc.WarningPeriod;
        }

        internal Color GetWarningFgColor()
        {
            return ArgbToColor(configAcc.WarningColorAlpha, configAcc.WarningColorRed, configAcc.WarningColorGreen, configAcc.WarningColorBlue);
        }

        internal Color GetDisplayFgColor()
        {
            return ArgbToColor(configAcc.DisplayColorAlpha, configAcc.DisplayColorRed, configAcc.DisplayColorGreen, configAcc.DisplayColorBlue);
        }

        /// <summary>
        /// Compares with ordinal, case-sensitive string equality against the stored password.
        /// </summary>
        internal bool IsPasswordIdentical(string oldPassword)
        {
            return configAcc.Password.Equals(oldPassword);
        }

        /// <summary>
        /// Changes the stored password and saves the whole accessor, so any other unsaved edits are
        /// written as well; returns false only when an exception is caught.
        /// </summary>
        internal bool SaveNewPassword(string newPassword)
        {
            bool retVal = false;
            try
            {
                configAcc.Password = newPassword;

                string msg;
                if (!configAcc.Save(out msg))
                {
                    MessageHandler.Instance.WriteToLog("Failed to save LicB configuration for the following reason: " + msg, true);
                }

                MessageHandler.Instance.WriteToLog("License borrowing administrator password changed.", false);
                retVal = true;
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Failed saving password. Canceled password change.", ex, true);
            }

            return retVal;
        }

        /// <summary>
        /// Parses each channel with byte.TryParse, so each value must be a whole number from 0 to
        /// 255. The compound &amp;= has no short-circuit, so all four parses run even after one
        /// fails. If any parse fails, the result is opaque black. For example, "255","300","0","0"
        /// yields A=255,R=0,G=0,B=0, because 300 does not fit in a byte.
        /// </summary>
        public Color ArgbToColor(string a, string r, string g, string b)
        {
            byte alpha, red, green, blue;
            bool isParsingSucc = true;
            isParsingSucc &= byte.TryParse(a, out alpha);
            isParsingSucc &= byte.TryParse(r, out red);
            isParsingSucc &= byte.TryParse(g, out green);
            isParsingSucc &= byte.TryParse(b, out blue);

            Color retVal = new Color();
            if (isParsingSucc)
            {
                retVal.A = alpha;
                retVal.R = red;
                retVal.G = green;
                retVal.B = blue;
            }
            else
            {
                retVal.A = 255;
                retVal.R = 0;
                retVal.G = 0;
                retVal.B = 0;
            }

            return retVal;
        }

        /// <summary>
        /// Stores each color as four decimal strings, the same form that ArgbToColor reads back.
        /// For example, a Color with A=255,R=200,G=0,B=0 is stored as "255","200","0","0". All
        /// values are assigned before the single Save, so nothing is persisted until the end.
        /// </summary>
        internal bool SaveSettings(Color displayColor, Color warningColor, Color expiredColor, Color modifiedColor, string notificationText, bool warningDisabled)
        {
            configAcc.DisplayColorRed = displayColor.R.ToString();
            configAcc.DisplayColorGreen = displayColor.G.ToString();
            configAcc.DisplayColorBlue = displayColor.B.ToString();
            configAcc.DisplayColorAlpha = displayColor.A.ToString();

            configAcc.WarningColorRed = warningColor.R.ToString();
            configAcc.WarningColorGreen = warningColor.G.ToString();
            configAcc.WarningColorBlue = warningColor.B.ToString();
            configAcc.WarningColorAlpha = warningColor.A.ToString();

            configAcc.ExpiredColorRed = expiredColor.R.ToString();
            configAcc.ExpiredColorGreen = expiredColor.G.ToString();
            configAcc.ExpiredColorBlue = expiredColor.B.ToString();
            configAcc.ExpiredColorAlpha = expiredColor.A.ToString();

            configAcc.ModifiedColorRed = modifiedColor.R.ToString();
            configAcc.ModifiedColorGreen = modifiedColor.G.ToString();
            configAcc.ModifiedColorBlue = modifiedColor.B.ToString();
            configAcc.ModifiedColorAlpha = modifiedColor.A.ToString();

            configAcc.NotificationText = notificationText;
            configAcc.WarningDisabled = warningDisabled;

            string msg;
            bool retVal = configAcc.Save(out msg);

            if (!retVal)
            {
                MessageHandler.Instance.WriteToLog("Failed to save LicB color configuration for the following reason: " + msg, true);
            }

            return retVal;
        }

        /// <summary>
        /// Sets serverModified to true if the address or the port differs from the stored value. A
        /// change to mail or to the warning period is only logged. Example: same address, port
        /// "27000" replacing "27001" gives serverModified true.
        /// </summary>
        internal bool SaveSecureSettings(string serverAddress, string serverPort, string mail, string warningPeriod, out bool serverModified)
        {
            bool retVal = false;
            serverModified = false;
            if (serverAddress != configAcc.ServerAddress)
            {
                MessageHandler.Instance.WriteToLog("LicB server name modified: old: " + configAcc.ServerAddress + " new: " + serverAddress, false);
                serverModified = true;
            }
            if (serverPort != configAcc.ServerPort)
            {
                MessageHandler.Instance.WriteToLog("LicB server port modified: old: " + configAcc.ServerPort + " new: " + serverPort, false);
                serverModified = true;
            }

            if (mail != configAcc.Mail)
            {
                MessageHandler.Instance.WriteToLog("LicB mail modified: old: " + configAcc.Mail + " new: " + mail, false);
            }

            if (warningPeriod != configAcc.WarningPeriod)
            {
                MessageHandler.Instance.WriteToLog("LicB warning period modified: old: " + configAcc.WarningPeriod + " new: " + warningPeriod, false);
            }

            // The comparisons above must run before these assignments, because afterwards the
            // stored values equal the new ones and no difference would be found.
            configAcc.ServerAddress = serverAddress;
            configAcc.ServerPort = serverPort;
            configAcc.Mail = mail;
            configAcc.WarningPeriod = warningPeriod;

            string msg;
            retVal = configAcc.Save(out msg);

            if (!retVal)
            {
                MessageHandler.Instance.WriteToLog("Failed to save LicB color configuration for the following reason: " + msg, true);
            }

            return retVal;
        }

        /// <summary>
        /// Returns true when the given flag differs from the stored one, so callers can detect a
        /// toggle before saving.
        /// </summary>
        internal bool WarningDisableChanged(bool warningDisabled)
        {
            return (configAcc.WarningDisabled != warningDisabled);
        }

        internal bool IsAdminPassword(string login)
        {
            return configAcc.Password == login;
        }

        internal string GetPassword()
        {
            return configAcc.Password;
        }

        internal string GetMail()
        {
            return configAcc.Mail;
        }

        internal Color GetModifiedFgColor()
        {
            return ArgbToColor(configAcc.ModifiedColorAlpha, configAcc.ModifiedColorRed, configAcc.ModifiedColorGreen, configAcc.ModifiedColorBlue);
        }

        internal bool IsWarningDisabled()
        {
            return configAcc.WarningDisabled;
        }

        internal string GetExpNotification()
        {
            return configAcc.NotificationText;
        }

        internal bool ImportConfigFromIni(string path, out string message)
        {
            return configAcc.ImportIniFile(path, out message);
        }

        internal bool ImportConfigFromXml(string path, out string message)
        {
            return configAcc.ImportXmlFile(path, out message);
        }

        internal bool ExportConfigAsXml(string path, out string message)
        {
            return configAcc.ExportXmlFile(path, out message);
        }

        internal bool ExportConfigAsIni(string path, out string message)
        {
            return configAcc.ExportIniFile(path, out message);
        }

        /// <summary>
        /// Falls back to 14 when the stored period is not an integer. For example, "abc" logs the
        /// stored text and returns 14, while "7" returns 7.
        /// </summary>
        internal int GetWarningDaysAsInt()
        {
            if (int.TryParse(configAcc.WarningPeriod, out int warningDays))
            {
                return warningDays;
            }
            else
            {
                MessageHandler.Instance.WriteToLog("Failed parsing integer value; using factory default instead: int value: " + configAcc.WarningPeriod, true);
                return 14;
            }
        }

        #endregion Public Methods
    }
}
