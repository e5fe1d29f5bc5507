namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Enum of available file types for generation (inside ModulePluginGenerator)
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// Targets Configuration.xml.
        /// </summary>
        Configuration = 0,

        /// <summary>
        /// Targets the i/o circuit definition file.
        /// </summary>
        InOutCircuit = 1
    }
}
