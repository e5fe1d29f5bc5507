// Settings of the licensing layer, in the form the settings designer writes.
namespace torneTec.SessionManager.Licensing.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LicenseAlert_AlertOnlyToLocalLicenses
        {
            get { return ((bool)(this["LicenseAlert_AlertOnlyToLocalLicenses"])); }
            set { this["LicenseAlert_AlertOnlyToLocalLicenses"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LicenseAlert_BorrowExpiration
        {
            get { return ((bool)(this["LicenseAlert_BorrowExpiration"])); }
            set { this["LicenseAlert_BorrowExpiration"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int LicenseAlert_BorrowExpirationDays
        {
            get { return ((int)(this["LicenseAlert_BorrowExpirationDays"])); }
            set { this["LicenseAlert_BorrowExpirationDays"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LicenseAlert_MaintenanceEnd
        {
            get { return ((bool)(this["LicenseAlert_MaintenanceEnd"])); }
            set { this["LicenseAlert_MaintenanceEnd"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int LicenseAlert_MaintenanceEndDays
        {
            get { return ((int)(this["LicenseAlert_MaintenanceEndDays"])); }
            set { this["LicenseAlert_MaintenanceEndDays"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LicenseAlert_ExpirationDate
        {
            get { return ((bool)(this["LicenseAlert_ExpirationDate"])); }
            set { this["LicenseAlert_ExpirationDate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int LicenseAlert_ExpirationDateDays
        {
            get { return ((int)(this["LicenseAlert_ExpirationDateDays"])); }
            set { this["LicenseAlert_ExpirationDateDays"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LicenseAlert_UsagePeriodEnd
        {
            get { return ((bool)(this["LicenseAlert_UsagePeriodEnd"])); }
            set { this["LicenseAlert_UsagePeriodEnd"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int LicenseAlert_UsagePeriodEndDays
        {
            get { return ((int)(this["LicenseAlert_UsagePeriodEndDays"])); }
            set { this["LicenseAlert_UsagePeriodEndDays"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2020-01-01")]
        public global::System.DateTime LicenseAlert_RecentLongFrequentAlert
        {
            get { return ((global::System.DateTime)(this["LicenseAlert_RecentLongFrequentAlert"])); }
            set { this["LicenseAlert_RecentLongFrequentAlert"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2020-01-01")]
        public global::System.DateTime LicenseAlert_RecentShortFrequentAlert
        {
            get { return ((global::System.DateTime)(this["LicenseAlert_RecentShortFrequentAlert"])); }
            set { this["LicenseAlert_RecentShortFrequentAlert"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TornetecUfc")]
        public global::torneTec.SessionManager.Licensing.FirmCodeSupport FirmCodeSupport
        {
            get { return ((global::torneTec.SessionManager.Licensing.FirmCodeSupport)(this["FirmCodeSupport"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3600")]
        public uint AutomaticBorrowTimeReduction
        {
            get { return ((uint)(this["AutomaticBorrowTimeReduction"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int LicenseHistoryCleanupLimit
        {
            get { return ((int)(this["LicenseHistoryCleanupLimit"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SupportBorrowing
        {
            get { return ((bool)(this["SupportBorrowing"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int WibuKeyIdMigrationMaxCount
        {
            get { return ((int)(this["WibuKeyIdMigrationMaxCount"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int WibuKeyFirmCode
        {
            get { return ((int)(this["WibuKeyFirmCode"])); }
        }
    }
}
