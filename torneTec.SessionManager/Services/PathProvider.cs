using System;
using System.IO;

namespace torneTec.SessionManager.Services
{
    /// <summary>
    /// The folders of the installation manager program, found from the folder it runs from.
    /// </summary>
    public class PathProvider
    {
        public string AppDirBin { get; private set; }

        public string AppDirLicUtil { get; private set; }

        public void Initialize()
        {
            string programFolder = AppDomain.CurrentDomain.BaseDirectory;
            AppDirBin = Path.Combine(programFolder, "Utilities");
            AppDirLicUtil = Path.Combine(programFolder, "LicBUtil");
        }
    }
}
