// Settings of the licensing view models, in the form the settings designer writes.
namespace torneTec.InstallationManager.Licensing.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CmContainer")]
        public string LicenseOverviewViewModel_GroupSortName
        {
            get { return ((string)(this["LicenseOverviewViewModel_GroupSortName"])); }
            set { this["LicenseOverviewViewModel_GroupSortName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ascending")]
        public string LicenseOverviewViewModel_GroupSortDirection
        {
            get { return ((string)(this["LicenseOverviewViewModel_GroupSortDirection"])); }
            set { this["LicenseOverviewViewModel_GroupSortDirection"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LicenseOverviewViewModel_SortName
        {
            get { return ((string)(this["LicenseOverviewViewModel_SortName"])); }
            set { this["LicenseOverviewViewModel_SortName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ascending")]
        public string LicenseOverviewViewModel_SortDirection
        {
            get { return ((string)(this["LicenseOverviewViewModel_SortDirection"])); }
            set { this["LicenseOverviewViewModel_SortDirection"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BorrowSourceCmContainer")]
        public string RenewBorrowedViewModel_GroupSortName
        {
            get { return ((string)(this["RenewBorrowedViewModel_GroupSortName"])); }
            set { this["RenewBorrowedViewModel_GroupSortName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ascending")]
        public string RenewBorrowedViewModel_GroupSortDirection
        {
            get { return ((string)(this["RenewBorrowedViewModel_GroupSortDirection"])); }
            set { this["RenewBorrowedViewModel_GroupSortDirection"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RenewBorrowedViewModel_SortName
        {
            get { return ((string)(this["RenewBorrowedViewModel_SortName"])); }
            set { this["RenewBorrowedViewModel_SortName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ascending")]
        public string RenewBorrowedViewModel_SortDirection
        {
            get { return ((string)(this["RenewBorrowedViewModel_SortDirection"])); }
            set { this["RenewBorrowedViewModel_SortDirection"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentFolderPath
        {
            get { return ((string)(this["RecentFolderPath"])); }
            set { this["RecentFolderPath"] = value; }
        }
    }
}
