// Resources of the tray notifier (Resources.resx and the embedded icon), in the form the resource designer writes.
namespace InstallationManager.UserNotification.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("InstallationManager.UserNotification.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Icon InstallationSetManager_B7
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("InstallationManager.UserNotification.Resources.InstallationSetManager_B7.ico"))
                {
                    return new global::System.Drawing.Icon(stream);
                }
            }
        }
    }
}
