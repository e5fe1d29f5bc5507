namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Specifies the signal types for later use in accessibility.
    /// </summary>
    public enum PluginSignalSense
    {
        /// <summary>
        /// The signal is used as an digital input.
        /// </summary>
        DigIn = 0,

        /// <summary>
        /// The signal is used as an digital output.
        /// </summary>
        DigOut = 1,

        /// <summary>
        /// The signal is used as an analog input and/or output.
        /// </summary>
        Analog = 2
    }
}
