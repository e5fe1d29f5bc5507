namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Interface providing the version a plugin requires.
    /// </summary>
    public interface IVersionCompare
    {
        /// <summary>
        /// Required ConfigLoader version
        /// </summary>
        string RequiredVersion { get; }
    }
}
