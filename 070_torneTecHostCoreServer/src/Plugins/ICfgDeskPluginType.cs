namespace torneTec.HostCoreServer.Plugins
{
    /// <summary>
    /// A ConfigurationDesk plugin type.
    /// </summary>
    public interface ICfgDeskPluginType
    {
        /// <summary>
        /// Gets the parent plugin type.
        /// </summary>
        ICfgDeskPluginType Parent { get; }
    }
}
