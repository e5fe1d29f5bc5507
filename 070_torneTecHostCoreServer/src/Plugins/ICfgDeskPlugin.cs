namespace torneTec.HostCoreServer.Plugins
{
    /// <summary>
    /// A ConfigurationDesk plugin.
    /// </summary>
    public interface ICfgDeskPlugin
    {
        /// <summary>
        /// Gets the plugin type.
        /// </summary>
        ICfgDeskPluginType Type { get; }

        /// <summary>
        /// Gets the product name and version string of the plugin.
        /// </summary>
        string ProductVersion { get; }
    }
}
