using System;
using System.IO;

namespace torneTec.SessionManager
{
    public static class Constants
    {
        /// <summary>
        /// The machine-wide data folder of torneTec (it holds CustomInstallationSets\CustomInstallationSets.xml).
        /// The environment variable TORNETEC_PROGRAMDATA points it at a folder of this machine;
        /// without it a folder under the temp directory is used.
        /// </summary>
        public static string ProgramDataTornetecFolder
        {
            get
            {
                return Environment.GetEnvironmentVariable("TORNETEC_PROGRAMDATA")
                    ?? Path.Combine(Path.GetTempPath(), "torneTec", "ProgramData");
            }
        }

        /// <summary>
        /// The installation manager program, installed beside the session manager assembly.
        /// </summary>
        public static string ExecutablePath
        {
            get
            {
                return Path.Combine(Path.GetDirectoryName(typeof(Constants).Assembly.Location), "InstallationManager.exe");
            }
        }
    }
}
