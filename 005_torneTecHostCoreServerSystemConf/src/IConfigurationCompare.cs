namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Performs the comparison of two <see cref="IConfigurationCompare.Match"/>.
    /// Original and modified configuration files can be passed either as absolute paths or as specifiers
    /// relative to torneTec configuration directory
    /// </summary>
    public interface IConfigurationCompare
    {
        /// <summary>
        /// Issues a match between configuration files.
        /// </summary>
        /// <param name="configurationFilePath">modified configuration file.</param>
        /// <param name="applicationType">specifies the database.</param>
        /// <param name="message">Returns a description of error/success</param>
        /// <returns>true if the process is successful, otherwise false.</returns>
        bool Match(string configurationFilePath, int applicationType, out object message);
    }
}
