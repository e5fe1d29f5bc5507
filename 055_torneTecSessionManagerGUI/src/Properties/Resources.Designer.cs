// Resources of the session manager GUI (Resources.resx), in the form the resource designer writes.
// The two dongle pictures are the embedded files resources\cmstick.png and resources\wibu_box_u.png.
namespace torneTec.SessionManagerGUI.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("torneTec.SessionManagerGUI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string EventSourceName => ResourceManager.GetString("EventSourceName");
        internal static string LogName => ResourceManager.GetString("LogName");
        internal static string ProductName => ResourceManager.GetString("ProductName");
        internal static string IM_TornetecProductVersion => ResourceManager.GetString("IM_TornetecProductVersion");
        internal static string IM_CaptionInstallationManager => ResourceManager.GetString("IM_CaptionInstallationManager");
        internal static string ExecutableWhiteList => ResourceManager.GetString("ExecutableWhiteList");
        internal static string TempLicenseDatFile => ResourceManager.GetString("TempLicenseDatFile");
        internal static string Lic_KeystoreFilesFilter => ResourceManager.GetString("Lic_KeystoreFilesFilter");
        internal static string Lic_LicenseFilesFilter => ResourceManager.GetString("Lic_LicenseFilesFilter");
        internal static string Lic_PackedKeyDiskFilesFilter => ResourceManager.GetString("Lic_PackedKeyDiskFilesFilter");
        internal static string Lic_RuntimeLicenseFilesFilter => ResourceManager.GetString("Lic_RuntimeLicenseFilesFilter");
        internal static string Lic_TextFilesFilter => ResourceManager.GetString("Lic_TextFilesFilter");
        internal static string LicB_IniFilesFilter => ResourceManager.GetString("LicB_IniFilesFilter");
        internal static string LicB_XmlFilesFilter => ResourceManager.GetString("LicB_XmlFilesFilter");
        internal static string LicView_Baseline_Created => ResourceManager.GetString("LicView_Baseline_Created");
        internal static string LicView_Baseline_EmptyString => ResourceManager.GetString("LicView_Baseline_EmptyString");
        internal static string LicView_CreateLocalCopy => ResourceManager.GetString("LicView_CreateLocalCopy");
        internal static string LicView_Merge_1 => ResourceManager.GetString("LicView_Merge_1");
        internal static string LicView_Merge_2 => ResourceManager.GetString("LicView_Merge_2");
        internal static string LicView_Merge_3 => ResourceManager.GetString("LicView_Merge_3");
        internal static string LicView_Merge_4 => ResourceManager.GetString("LicView_Merge_4");
        internal static string LicView_RemoveExpired => ResourceManager.GetString("LicView_RemoveExpired");
        internal static string SmView_OfficiallySupported => ResourceManager.GetString("SmView_OfficiallySupported");

        internal static global::System.Drawing.Bitmap cmstick => Picture("cmstick.png");
        internal static global::System.Drawing.Bitmap wibu_box_u => Picture("wibu_box_u.png");

        private static global::System.Drawing.Bitmap Picture(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("torneTec.SessionManagerGUI.Resources." + name))
            {
                return new global::System.Drawing.Bitmap(stream);
            }
        }
    }
}
