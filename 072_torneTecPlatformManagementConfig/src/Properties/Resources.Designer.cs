namespace torneTec.PlatformManagement.Configuration.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx: the global and the per-product local platform
    /// configuration documents.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("torneTec.PlatformManagement.Configuration.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string GlobalPlatformConfiguration
        {
            get
            {
                return ResourceManager.GetString("GlobalPlatformConfiguration", resourceCulture);
            }
        }

        internal static string Automation_LocalPlatformConfiguration
        {
            get
            {
                return ResourceManager.GetString("Automation_LocalPlatformConfiguration", resourceCulture);
            }
        }

        internal static string AutomationDesk_LocalPlatformConfiguration
        {
            get
            {
                return ResourceManager.GetString("AutomationDesk_LocalPlatformConfiguration", resourceCulture);
            }
        }

        internal static string CalDesk_LocalPlatformConfiguration
        {
            get
            {
                return ResourceManager.GetString("CalDesk_LocalPlatformConfiguration", resourceCulture);
            }
        }

        internal static string ConfigurationDesk_LocalPlatformConfiguration
        {
            get
            {
                return ResourceManager.GetString("ConfigurationDesk_LocalPlatformConfiguration", resourceCulture);
            }
        }

        internal static string ModelDesk_LocalPlatformConfiguration
        {
            get
            {
                return ResourceManager.GetString("ModelDesk_LocalPlatformConfiguration", resourceCulture);
            }
        }
    }
}
