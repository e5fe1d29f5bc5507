// Resources of the installations view models (Resources.resx and the embedded image), in the form the resource designer writes.
namespace torneTec.InstallationManager.Core.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("torneTec.InstallationManager.Core.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string InstallationsViewModel_LongDescription => ResourceManager.GetString("InstallationsViewModel_LongDescription");

        internal static global::System.Drawing.Bitmap Setup_Install
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("torneTec.InstallationManager.Core.Resources.Setup_Install.png"))
                {
                    return new global::System.Drawing.Bitmap(stream);
                }
            }
        }
    }
}
