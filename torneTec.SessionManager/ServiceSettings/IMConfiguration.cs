namespace torneTec.SessionManager.ServiceSettings
{
    /// <summary>
    /// Settings of the installation manager GUI; the defaults apply when no configuration file is read.
    /// </summary>
    public class IMConfiguration
    {
        public bool Verbose { get; set; }

        public bool ShowDevelopTab { get; set; }

        public bool ShowLicenseTab { get; set; } = true;

        public bool ShowLogFile { get; set; }
    }
}
