/*
 * Names of the global and temporary working views; as const values, they are compiled into every
 * caller.
 */
namespace torneTec.HostCoreServer.SystemConfiguration
{
    public static class SystemConfigurationConstants
    {
        public const string GlobalWorkingViewName = "Global";
        public const string TemporaryWorkingViewName = "Temporary";
    }
}
