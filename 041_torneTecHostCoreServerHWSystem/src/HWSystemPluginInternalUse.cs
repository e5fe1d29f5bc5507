namespace torneTec.HostCoreServer.HWSystem
{
    /// <summary>
    /// Marks a unit plugin as one for internal use only (see <see cref="HWSystemPluginAttribute"/>).
    /// </summary>
    public enum HWSystemPluginInternalUse
    {
        /// <summary>
        /// The plugin is for general use.
        /// </summary>
        None = 0
    }
}
