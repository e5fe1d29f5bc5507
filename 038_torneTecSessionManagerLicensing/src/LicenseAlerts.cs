using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace torneTec.SessionManager.Licensing
{
    /// <summary>
    /// Encapsulates user notification settings for expiring licenses
    /// </summary>
    public class LicenseAlerts : INotifyPropertyChanged
    {

        /// <summary>
        /// This holds the single shared instance. Because the constructor is protected, code
        /// outside the class and its subclasses gets the object through Instance.
        /// </summary>
        private static LicenseAlerts? instance;

        private bool notifyBorrowExpiration = false;
        private int notifyMaintenanceEndDays;

        private bool notifyMaintenanceEnd = false;
        private int notifyExpirationDateDays;

        private bool notifyExpirationDate = false;
        private int notifyUsagePeriodEndDays;

        private bool notifyUsagePeriodEnd = false;
        private int notifyBorrowExpirationDays;

        private bool notifyOnlyForLocalLicenses = false;

        /// <summary>
        /// Distance between license time and notification time point to show user a short distance
        /// notification pop up. Settings are taken from the settings file.
        /// <para>Default = 1 day</para>
        /// </summary>
        public int ShortUserNotificatonDistance { get; private set; } = 1;

        /// <summary>
        /// Distance between license time and notification time point to show user a long distance notification
        /// pop up.
        /// <para>Default = 30 days</para>
        /// </summary>
        public int LongUserNotificatonDistance { get; private set; } = 30;

        /// <summary>
        /// Save last time of a long distance notification
        /// </summary>
        internal DateTime RecentLongFrequentUserNotification { get; private set; } = new DateTime(2020, 1, 1);

        /// <summary>
        /// Save last time of a short distance notification
        /// </summary>
        internal DateTime RecentShortFrequentUserNotification { get; private set; } = new DateTime(2020, 1, 1);

        /// <summary>
        /// Class constructor. Load settings from settings file at startup
        /// </summary>
        protected LicenseAlerts()
        {
            // Settings are loaded before any handler can subscribe, so the PropertyChanged events
            // raised while loading reach no one.
            LoadSettings();
        }

        /// <summary>
        /// Class destructor. Save settings when a instance gets destroyed
        /// </summary>
        ~LicenseAlerts()
        {
            // This runs on the finalizer thread at a time the runtime chooses, and it writes every
            // setting again. SaveSettings catches and logs its own exceptions, so none leave this
            // body.
            SaveSettings();
        }

        internal static LicenseAlerts Instance
        {
            get
            {
                if (instance == null)
                {
                    // The first access creates the instance, which loads all settings during
                    // construction.
                    instance = new LicenseAlerts();
                }
                return instance;
            }
        }

        /// <summary>
        /// Indicates whether any user notification setting is set to 'enabled'
        /// </summary>
        public bool AnyUserNotificationEnabled
        {
            // NotifyOnlyForLocalLicenses only filters which licences are checked, so it is left
            // out. A switch counts as enabled even if its day count is 0.
            get { return NotifyBorrowExpiration || NotifyExpirationDate || NotifyMaintenanceEnd || NotifyUsagePeriodEnd; }
        }

        /// <summary>
        /// Indicates notification should only refer to local licenses (e.g. not cluster licenses etc.)
        /// </summary>
        public bool NotifyOnlyForLocalLicenses
        {
            get { return notifyOnlyForLocalLicenses; }
            // The event is raised on every assignment, even when the value does not change.
            set { notifyOnlyForLocalLicenses = value; OnPropertyChanged("NotifyOnlyForLocalLicenses"); }
        }

        /// <summary>
        /// The distance between current day and borrow-expiration day to be notified. 
        /// A notification will appear if there are less than NotifyBorrowExpirationDays to any borrow-expiration day
        /// </summary>
        public int NotifyBorrowExpirationDays
        {
            get { return notifyBorrowExpirationDays; }
            set { notifyBorrowExpirationDays = value; OnPropertyChanged("NotifyBorrowExpirationDays"); }
        }

        /// <summary>
        /// The setting 'notify on before borrow expiration' is set to 'true' or 'false'
        /// </summary>
        public bool NotifyBorrowExpiration
        {
            get { return notifyBorrowExpiration; }
            set { notifyBorrowExpiration = value; OnPropertyChanged("NotifyBorrowExpiration"); }
        }

        /// <summary>
        /// The distance between current day and maintenance-end day to be notified. 
        /// A notification will appear if there are less than NotifyMaintenanceEndDays to any maintenance-end day
        /// </summary>
        public int NotifyMaintenanceEndDays
        {
            get { return notifyMaintenanceEndDays; }
            set { notifyMaintenanceEndDays = value; OnPropertyChanged("NotifyMaintenanceEndDays"); }
        }

        /// <summary>
        /// The setting 'notify on before maintenance end' is set to 'true' or 'false'
        /// </summary>
        public bool NotifyMaintenanceEnd
        {
            get { return notifyMaintenanceEnd; }
            set { notifyMaintenanceEnd = value; OnPropertyChanged("NotifyMaintenanceEnd"); }
        }

        /// <summary>
        /// The distance between current day and expiration-date day to be notified. 
        /// A notification will appear if there are less than NotifyExpirationDateDays to any expiration-date deadline day
        /// </summary>
        public int NotifyExpirationDateDays
        {
            get { return notifyExpirationDateDays; }
            set { notifyExpirationDateDays = value; OnPropertyChanged("NotifyExpirationDateDays"); }
        }

        /// <summary>
        /// The setting 'notify on before expiration date' is set to 'true' or 'false'
        /// </summary>
        public bool NotifyExpirationDate
        {
            get { return notifyExpirationDate; }
            set { notifyExpirationDate = value; OnPropertyChanged("NotifyExpirationDate"); }
        }

        /// <summary>
        /// The distance between current day and usage-period-end day to be notified. 
        /// A notification will appear if there are less than NotifyUsagePeriodEndDays to any usage-period-end day
        /// </summary>
        public int NotifyUsagePeriodEndDays
        {
            get { return notifyUsagePeriodEndDays; }
            set { notifyUsagePeriodEndDays = value; OnPropertyChanged("NotifyUsagePeriodEndDays"); }
        }

        /// <summary>
        /// The setting 'notify on before usage-period-end date' is set to 'true' or 'false'
        /// </summary>
        public bool NotifyUsagePeriodEnd
        {
            get { return notifyUsagePeriodEnd; }
            set { notifyUsagePeriodEnd = value; OnPropertyChanged("NotifyUsagePeriodEnd"); }
        }

        /// <summary>
        /// This is set once when the type is first used. It stays at that moment until
        /// RefreshCompareTime is called.
        /// </summary>
        internal static DateTime CompareTime { get; private set; } = DateTime.Now;

        /// <summary>
        /// Event for property changes
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// OnPropertyChanged
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// This is an instance method but it writes the static CompareTime, so the new time is seen
        /// through every reference.
        /// </summary>
        internal void RefreshCompareTime()
        {
            CompareTime = DateTime.Now;
        }

        /// <summary>
        /// Update 'RecentLongFrequentUserNotification'
        /// </summary>
        internal void UpdateRecentLongFrequentUserNotification()
        {
            // The time is saved straight away so it survives a restart. SaveSettings writes every
            // setting, so any unsaved changes to switches or day counts are stored with it.
            this.RecentLongFrequentUserNotification = DateTime.Now;
            this.SaveSettings();
        }

        /// <summary>
        /// Update 'RecentShortFrequentUserNotification'
        /// </summary>
        internal void UpdateRecentShortFrequentUserNotification()
        {
            this.RecentShortFrequentUserNotification = DateTime.Now;
            this.SaveSettings();
        }

        /// <summary>
        /// Load settings from file Settings.settings
        /// </summary>
        internal void LoadSettings()
        {
            SessionManagerLogging.WriteInfoLogEntry(this.GetType(), $"Start.", "LoadSettings");
            try
            {
                // Assigning through the properties raises PropertyChanged once for each value.
                this.NotifyOnlyForLocalLicenses = Properties.Settings.Default.LicenseAlert_AlertOnlyToLocalLicenses;
                this.NotifyBorrowExpiration = Properties.Settings.Default.LicenseAlert_BorrowExpiration;
                this.NotifyBorrowExpirationDays = Properties.Settings.Default.LicenseAlert_BorrowExpirationDays;
                this.NotifyMaintenanceEnd = Properties.Settings.Default.LicenseAlert_MaintenanceEnd;
                this.NotifyMaintenanceEndDays = Properties.Settings.Default.LicenseAlert_MaintenanceEndDays;
                this.NotifyExpirationDate = Properties.Settings.Default.LicenseAlert_ExpirationDate;
                this.NotifyExpirationDateDays = Properties.Settings.Default.LicenseAlert_ExpirationDateDays;
                this.NotifyUsagePeriodEndDays = Properties.Settings.Default.LicenseAlert_UsagePeriodEndDays;
                this.NotifyUsagePeriodEnd = Properties.Settings.Default.LicenseAlert_UsagePeriodEnd;

                // Each date is read in its own try block. If one read fails, that date keeps its
                // 2020-01-01 default and loading carries on.
                try
                {
                    this.RecentLongFrequentUserNotification = Properties.Settings.Default.LicenseAlert_RecentLongFrequentAlert;
                }
                catch (Exception ex)
                {
                    SessionManagerLogging.WriteExceptionLogEntry(typeof(LicenseAlerts), false, ex, "LoadSettings");
                }
                // ToShortDateString formats the date using the current culture.
                SessionManagerLogging.WriteInfoLogEntry(typeof(LicenseAlerts), $"Value of  'RecentLongFrequentUserNotification': '{this.RecentLongFrequentUserNotification.ToShortDateString()}'.", "LoadSettings");

                try
                {
                    this.RecentShortFrequentUserNotification = Properties.Settings.Default.LicenseAlert_RecentShortFrequentAlert;
                }
                catch (Exception ex)
                {
                    SessionManagerLogging.WriteExceptionLogEntry(typeof(LicenseAlerts), false, ex, "LoadSettings");
                }
                SessionManagerLogging.WriteInfoLogEntry(typeof(LicenseAlerts), $"Value of  'RecentShortFrequentUserNotification': '{this.RecentShortFrequentUserNotification.ToShortDateString()}'.", "LoadSettings");


                // Look for notification distance values in 'app.config'
                System.Configuration.Configuration appConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Reflection.Assembly.GetExecutingAssembly().Location);

                // If OpenExeConfiguration above throws, the outer catch handles it, and both
                // distances keep their defaults (1 and 30).
                try
                {
                    System.Configuration.KeyValueConfigurationElement? ke = appConfig.AppSettings.Settings["LicenseAlert_ShortDistance"];
                    // A missing key or a value that is not an integer keeps the default. Any Int32
                    // is taken as it is, including zero or negative numbers.
                    if (ke != null && Int32.TryParse(ke.Value, out int number))
                    {
                        ShortUserNotificatonDistance = number;
                    }
                }
                catch (Exception ex)
                {
                    SessionManagerLogging.WriteExceptionLogEntry(typeof(LicenseAlerts), false, ex, "LoadSettings");
                }
                SessionManagerLogging.WriteInfoLogEntry(typeof(LicenseAlerts), $"Application setting for  'ShortUserNotificationDistance': '{ShortUserNotificatonDistance}'.", "LoadSettings");


                try
                {
                    System.Configuration.KeyValueConfigurationElement? ke = appConfig.AppSettings.Settings["LicenseAlert_LongDistance"];
                    if (ke != null && Int32.TryParse(ke.Value, out int number))
                    {
                        LongUserNotificatonDistance = number;
                    }
                }
                catch (Exception ex)
                {
                    SessionManagerLogging.WriteExceptionLogEntry(typeof(LicenseAlerts), false, ex, "LoadSettings");
                }
                SessionManagerLogging.WriteInfoLogEntry(typeof(LicenseAlerts), $"Application setting for  'LongNotificationDistance': '{LongUserNotificatonDistance}'.", "LoadSettings");
            }
            catch (Exception ex)
            {
                // Values assigned before the failure stay. Everything after it keeps its field
                // default.
                SessionManagerLogging.WriteExceptionLogEntry(typeof(LicenseAlerts), true, ex, "LoadSettings");
            }
            SessionManagerLogging.WriteInfoLogEntry(this.GetType(), $"End.", "LoadSettings");
        }

        /// <summary>
        /// Save settings
        /// </summary>
        internal void SaveSettings()
        {
            try
            {
                // The two notification distances are not written back here. They are only ever
                // read from the app.config appSettings.
                Properties.Settings.Default.LicenseAlert_AlertOnlyToLocalLicenses = NotifyOnlyForLocalLicenses;
                Properties.Settings.Default.LicenseAlert_BorrowExpiration = NotifyBorrowExpiration;
                Properties.Settings.Default.LicenseAlert_BorrowExpirationDays = NotifyBorrowExpirationDays;
                Properties.Settings.Default.LicenseAlert_MaintenanceEnd = NotifyMaintenanceEnd;
                Properties.Settings.Default.LicenseAlert_MaintenanceEndDays = NotifyMaintenanceEndDays;
                Properties.Settings.Default.LicenseAlert_ExpirationDate = NotifyExpirationDate;
                Properties.Settings.Default.LicenseAlert_ExpirationDateDays = NotifyExpirationDateDays;
                Properties.Settings.Default.LicenseAlert_UsagePeriodEnd = NotifyUsagePeriodEnd;
                Properties.Settings.Default.LicenseAlert_UsagePeriodEndDays = NotifyUsagePeriodEndDays;
                Properties.Settings.Default.LicenseAlert_RecentShortFrequentAlert = this.RecentShortFrequentUserNotification;
                Properties.Settings.Default.LicenseAlert_RecentLongFrequentAlert = this.RecentLongFrequentUserNotification;
                // Nothing is written to disk until this call. The assignments above only change
                // the in-memory settings object.
                Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(LicenseAlerts), true, ex, "SaveSettings");
            }
        }
    }
}
