namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// The owner of a parameter. A Block state can belong to a complete module or to a single (or multiple) channel(s).
    /// </summary>
    public enum ParameterOwner
    {
        /// <summary>
        /// The parameter belongs to a complete module.
        /// </summary>
        Module = 0,

        /// <summary>
        /// The parameter belongs to a single (or multiple) signal(s).
        /// </summary>
        Channels = 1
    }
}
