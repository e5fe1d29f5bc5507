namespace torneTec.HostCoreServer.HWSystem.Plugin.VersionCompare
{
    /// <summary>The separators of a plugin's RequiredVersion string ("key=version|key=version").</summary>
    public static class VersionKeys
    {
        public const char EntrySeparator = '|';

        public const char ValueSeparator = '=';
    }
}
