using torneTec.Common.Configuration;

namespace torneTec.Common.FoundationInitialization
{
    /// <summary>Sets up what the foundation's users share in a process.</summary>
    public static class Initialization
    {
        /// <summary>
        /// Registers the program's user settings as the settings services, where no one else
        /// (the frame) serves them yet. Calling it again changes nothing.
        /// </summary>
        public static void BasicInitialization()
        {
            var serviceProvider = new torneTec.Common.ServiceProvider.ServiceProvider();
            var settings = new EnvironmentAccessor();
            if (serviceProvider.GetService(typeof(IReadSettings).GUID) == null)
            {
                serviceProvider.RegisterService(settings.ReadSettings, typeof(IReadSettings).GUID);
            }
            if (serviceProvider.GetService(typeof(IWriteSettings).GUID) == null)
            {
                serviceProvider.RegisterService(settings.WriteSettings, typeof(IWriteSettings).GUID);
            }
        }
    }
}
