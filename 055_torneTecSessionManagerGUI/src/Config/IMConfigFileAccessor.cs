/*
 * Loads the installation manager's display options from IMConfig.xml in the app data config folder
 * into an IMConfiguration. Only the four boolean attributes of the root element are read, and each
 * absent one takes the value a fresh IMConfiguration carries. A missing folder or file returns
 * false without logging. A file that fails to load or convert is logged and also yields false,
 * with config null.
 */
using System;
using System.IO;
using System.Xml.Linq;
using torneTec.SessionManager.ServiceSettings;
using torneTec.SessionManagerGUI.UserMessages;

namespace torneTec.SessionManagerGUI.Config
{
    /// <summary>
    /// Reads IMConfig.xml from the config folder: &lt;IMConfiguration Verbose="true" ShowDevelopTab=".."
    /// ShowLicenseTab=".." ShowLogFile=".."/&gt;; attributes left out keep their defaults.
    /// </summary>
    internal class IMConfigFileAccessor
    {
        internal bool TryLoad(out IMConfiguration config)
        {
            config = null;
            DirectoryInfo folder;
            if (!ApplicationState.Instance.TryGetAppDataConfigFolder(out folder))
            {
                return false;
            }
            string path = Path.Combine(folder.FullName, "IMConfig.xml");
            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                XElement root = XElement.Load(path);
                // The explicit (bool?) cast gives null for an absent attribute, so ?? falls back
                // to this default. A value such as "yes" throws FormatException, which the catch
                // turns into false. For example, with only Verbose="true" present, the other three
                // keep their defaults.
                var defaults = new IMConfiguration();
                config = new IMConfiguration
                {
                    Verbose = (bool?)root.Attribute("Verbose") ?? defaults.Verbose,
                    ShowDevelopTab = (bool?)root.Attribute("ShowDevelopTab") ?? defaults.ShowDevelopTab,
                    ShowLicenseTab = (bool?)root.Attribute("ShowLicenseTab") ?? defaults.ShowLicenseTab,
                    ShowLogFile = (bool?)root.Attribute("ShowLogFile") ?? defaults.ShowLogFile,
                };
                return true;
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Reading '" + path + "' failed.", ex, true);
                config = null;
                return false;
            }
        }
    }
}
