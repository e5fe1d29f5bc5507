namespace torneTec.ConfigurationDesk.ViewManager.Properties
{
    /// <summary>The view manager's texts and images (Properties/Resources.resx).</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("torneTec.ConfigurationDesk.ViewManager.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        private static string S(string name) { return ResourceManager.GetString(name); }
        private static System.Drawing.Bitmap B(string name) { return (System.Drawing.Bitmap)ResourceManager.GetObject(name); }

        internal static System.Drawing.Bitmap CloseProject_16 { get { return B("CloseProject_16"); } }
        internal static System.Drawing.Bitmap Default_16 { get { return B("Default_16"); } }
        internal static System.Drawing.Bitmap InsertScript_32 { get { return B("InsertScript_32"); } }
        internal static System.Drawing.Bitmap Settings_16 { get { return B("Settings_16"); } }
        internal static System.Drawing.Bitmap StartPageImage { get { return B("StartPageImage"); } }
        internal static System.Drawing.Bitmap Tools { get { return B("Tools"); } }
        internal static string NewExperimentButton { get { return S("NewExperimentButton"); } }
        internal static string NewExperimentCaption { get { return S("NewExperimentCaption"); } }
        internal static string NewExperimentDescription { get { return S("NewExperimentDescription"); } }
        internal static string NewExperimentStartPage { get { return S("NewExperimentStartPage"); } }
        internal static string NewProjectExperimentButton { get { return S("NewProjectExperimentButton"); } }
        internal static string NewProjectExperimentCaption { get { return S("NewProjectExperimentCaption"); } }
        internal static string NewProjectExperimentDescription { get { return S("NewProjectExperimentDescription"); } }
        internal static string NewProjectExperimentStartPage { get { return S("NewProjectExperimentStartPage"); } }
        internal static string OpenProjectExperimentButton { get { return S("OpenProjectExperimentButton"); } }
        internal static string OpenProjectExperimentCaption { get { return S("OpenProjectExperimentCaption"); } }
        internal static string OpenProjectExperimentDescription { get { return S("OpenProjectExperimentDescription"); } }
        internal static string StartPageHelp { get { return S("StartPageHelp"); } }
    }
}
