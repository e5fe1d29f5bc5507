namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Specifies valid network string label.
    /// </summary>
    public enum PluginStringLabel
    {
        /// <summary>
        /// HWT Label.
        /// </summary>
        HWT = 0,

        /// <summary>
        /// Name Label.
        /// </summary>
        Name = 1,

        /// <summary>
        /// Description Label.
        /// </summary>
        Desc = 2
    }
}
