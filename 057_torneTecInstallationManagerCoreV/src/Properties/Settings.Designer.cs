// Settings of the installations view models, in the form the settings designer writes.
namespace torneTec.InstallationManager.Core.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Type")]
        public string InstallationsViewModel_GroupSortName
        {
            get { return ((string)(this["InstallationsViewModel_GroupSortName"])); }
            set { this["InstallationsViewModel_GroupSortName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ascending")]
        public string InstallationsViewModel_GroupSortDirection
        {
            get { return ((string)(this["InstallationsViewModel_GroupSortDirection"])); }
            set { this["InstallationsViewModel_GroupSortDirection"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InstallationsViewModel_SortName
        {
            get { return ((string)(this["InstallationsViewModel_SortName"])); }
            set { this["InstallationsViewModel_SortName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ascending")]
        public string InstallationsViewModel_SortDirection
        {
            get { return ((string)(this["InstallationsViewModel_SortDirection"])); }
            set { this["InstallationsViewModel_SortDirection"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool InstallationOverview_Type_Visible
        {
            get { return ((bool)(this["InstallationOverview_Type_Visible"])); }
            set { this["InstallationOverview_Type_Visible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool InstallationOverview_Version_Visible
        {
            get { return ((bool)(this["InstallationOverview_Version_Visible"])); }
            set { this["InstallationOverview_Version_Visible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool InstallationOverview_State_Visible
        {
            get { return ((bool)(this["InstallationOverview_State_Visible"])); }
            set { this["InstallationOverview_State_Visible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool InstallationOverview_Release_Visible
        {
            get { return ((bool)(this["InstallationOverview_Release_Visible"])); }
            set { this["InstallationOverview_Release_Visible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool InstallationOverview_Path_Visible
        {
            get { return ((bool)(this["InstallationOverview_Path_Visible"])); }
            set { this["InstallationOverview_Path_Visible"] = value; }
        }
    }
}
