namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Defines the accessibility of a threshold on the RapidPro unit.
    /// </summary>
    public enum ParameterAccessibility
    {
        /// <summary>
        /// The parameter is readable.
        /// </summary>
        Readable = 0,

        /// <summary>
        /// The parameter is readable and writable.
        /// </summary>
        ReadWritable = 1
    }
}
