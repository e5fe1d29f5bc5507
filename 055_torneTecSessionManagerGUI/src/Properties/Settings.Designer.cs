// Settings of the session manager GUI (the folders its file dialogs used last), in the form the settings designer writes.
namespace torneTec.SessionManagerGUI.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastKeyStoreAddFile
        {
            get { return ((string)(this["LastKeyStoreAddFile"])); }
            set { this["LastKeyStoreAddFile"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastKeyStoreExportPath
        {
            get { return ((string)(this["LastKeyStoreExportPath"])); }
            set { this["LastKeyStoreExportPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastKeyStoreImportPath
        {
            get { return ((string)(this["LastKeyStoreImportPath"])); }
            set { this["LastKeyStoreImportPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastLocalCopyPath
        {
            get { return ((string)(this["LastLocalCopyPath"])); }
            set { this["LastLocalCopyPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastMACAddressPath
        {
            get { return ((string)(this["LastMACAddressPath"])); }
            set { this["LastMACAddressPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastMergePath
        {
            get { return ((string)(this["LastMergePath"])); }
            set { this["LastMergePath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUpdateLicensesByfile
        {
            get { return ((string)(this["LastUpdateLicensesByfile"])); }
            set { this["LastUpdateLicensesByfile"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LicBLastIniExportPath
        {
            get { return ((string)(this["LicBLastIniExportPath"])); }
            set { this["LicBLastIniExportPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LicBLastIniImportPath
        {
            get { return ((string)(this["LicBLastIniImportPath"])); }
            set { this["LicBLastIniImportPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LicBLastXmlExportPath
        {
            get { return ((string)(this["LicBLastXmlExportPath"])); }
            set { this["LicBLastXmlExportPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LicBLastXmlImportPath
        {
            get { return ((string)(this["LicBLastXmlImportPath"])); }
            set { this["LicBLastXmlImportPath"] = value; }
        }
    }
}
