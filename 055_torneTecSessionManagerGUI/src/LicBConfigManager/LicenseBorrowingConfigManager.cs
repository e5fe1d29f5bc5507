/*
 * Holds the licence borrowing settings as a map from names to strings. The map can be loaded from
 * and saved to an XML file in the app data config folder, and imported from or exported to XML or
 * INI files. Each accessor property reads and writes the map entry named after the property
 * itself, so property names are the setting names on disk. Load and Save reuse the XML import and
 * export, and every method reports failure through a bool and a message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.SessionManagerGUI.LicBConfigManager
{
    /// <summary>
    /// The licence borrowing configuration: server, colours, warning period, mail and administrator password.
    /// </summary>
    internal interface ILicBConfigurationAccessor
    {
        bool IsValid { get; }
        string ServerAddress { get; set; }
        string ServerPort { get; set; }
        string Mail { get; set; }
        string WarningPeriod { get; set; }
        string Password { get; set; }
        string NotificationText { get; set; }
        bool WarningDisabled { get; set; }
        string DisplayColorAlpha { get; set; }
        string DisplayColorRed { get; set; }
        string DisplayColorGreen { get; set; }
        string DisplayColorBlue { get; set; }
        string WarningColorAlpha { get; set; }
        string WarningColorRed { get; set; }
        string WarningColorGreen { get; set; }
        string WarningColorBlue { get; set; }
        string ExpiredColorAlpha { get; set; }
        string ExpiredColorRed { get; set; }
        string ExpiredColorGreen { get; set; }
        string ExpiredColorBlue { get; set; }
        string ModifiedColorAlpha { get; set; }
        string ModifiedColorRed { get; set; }
        string ModifiedColorGreen { get; set; }
        string ModifiedColorBlue { get; set; }
        bool Load(out string message);
        bool Save(out string message);
        bool ImportIniFile(string path, out string message);
        bool ImportXmlFile(string path, out string message);
        bool ExportIniFile(string path, out string message);
        bool ExportXmlFile(string path, out string message);
    }

    /// <summary>
    /// Each call returns a new accessor whose map stays empty until Load or an import fills it.
    /// </summary>
    internal class LicenseBorrowingConfigManager
    {
        internal ILicBConfigurationAccessor CreateConfigAccessor()
        {
            return new LicBConfigurationAccessor();
        }

        /// <summary>
        /// Keeps the settings as named strings in LicenseBorrowingConfig.xml of the config folder
        /// (&lt;LicBConfiguration&gt;&lt;Setting Name=".." Value=".."/&gt;...); INI files hold "Name=Value"
        /// lines under [LicenseBorrowing].
        /// </summary>
        private class LicBConfigurationAccessor : ILicBConfigurationAccessor
        {
            /// <summary>
            /// Keys are property names supplied through CallerMemberName. A value can be null when
            /// an XML Setting has no Value attribute or when a property is set to null.
            /// </summary>
            private readonly Dictionary<string, string> values = new Dictionary<string, string>();

            public bool IsValid
            {
                // Requires a non-blank address and a port from 1 to 65535. For example, "27000"
                // passes, while "0", "70000" or "abc" fail.
                get { int port; return !string.IsNullOrWhiteSpace(ServerAddress) && int.TryParse(ServerPort, out port) && port > 0 && port < 65536; }
            }

            /// <summary>
            /// Get and Set take the property name, here "ServerAddress", as the key, so renaming a
            /// property changes the setting name read from and written to files.
            /// </summary>
            public string ServerAddress { get { return Get(); } set { Set(value); } }
            public string ServerPort { get { return Get(); } set { Set(value); } }
            public string Mail { get { return Get(); } set { Set(value); } }
            public string WarningPeriod { get { return Get(); } set { Set(value); } }
            public string Password { get { return Get(); } set { Set(value); } }
            public string NotificationText { get { return Get(); } set { Set(value); } }
            /// <summary>
            /// Stored as bool.ToString(), that is "True" or "False". The getter compares
            /// case-sensitively with "True", so a hand-written "true" reads as false.
            /// </summary>
            public bool WarningDisabled { get { return Get() == bool.TrueString; } set { Set(value.ToString()); } }
            public string DisplayColorAlpha { get { return Get(); } set { Set(value); } }
            public string DisplayColorRed { get { return Get(); } set { Set(value); } }
            public string DisplayColorGreen { get { return Get(); } set { Set(value); } }
            public string DisplayColorBlue { get { return Get(); } set { Set(value); } }
            public string WarningColorAlpha { get { return Get(); } set { Set(value); } }
            public string WarningColorRed { get { return Get(); } set { Set(value); } }
            public string WarningColorGreen { get { return Get(); } set { Set(value); } }
            public string WarningColorBlue { get { return Get(); } set { Set(value); } }
            public string ExpiredColorAlpha { get { return Get(); } set { Set(value); } }
            public string ExpiredColorRed { get { return Get(); } set { Set(value); } }
            public string ExpiredColorGreen { get { return Get(); } set { Set(value); } }
            public string ExpiredColorBlue { get { return Get(); } set { Set(value); } }
            public string ModifiedColorAlpha { get { return Get(); } set { Set(value); } }
            public string ModifiedColorRed { get { return Get(); } set { Set(value); } }
            public string ModifiedColorGreen { get { return Get(); } set { Set(value); } }
            public string ModifiedColorBlue { get { return Get(); } set { Set(value); } }

            private static string ConfigFile
            {
                get
                {
                    DirectoryInfo folder;
                    // Null when the config folder is not available; Load and Save both check for
                    // this.
                    return ApplicationState.Instance.TryGetAppDataConfigFolder(out folder) ? Path.Combine(folder.FullName, "LicenseBorrowingConfig.xml") : null;
                }
            }

            public bool Load(out string message)
            {
                string file = ConfigFile;
                // File.Exists returns false for null, so a missing folder also ends here, and the
                // message then ends with an empty name.
                if (file == null || !File.Exists(file))
                {
                    message = "No license borrowing configuration found: " + file;
                    return false;
                }
                // Load is an XML import of the fixed file, so it replaces the whole current map.
                return ImportXmlFile(file, out message);
            }

            public bool Save(out string message)
            {
                string file = ConfigFile;
                if (file == null)
                {
                    message = "The config folder is not available.";
                    return false;
                }
                return ExportXmlFile(file, out message);
            }

            public bool ImportXmlFile(string path, out string message)
            {
                // The query is deferred until Import calls the delegate, so a load or parse error
                // is raised, and caught, inside Import.
                return Import(() => XElement.Load(path).Elements("Setting").Select(e => new KeyValuePair<string, string>((string)e.Attribute("Name"), (string)e.Attribute("Value"))), path, out message);
            }

            public bool ImportIniFile(string path, out string message)
            {
                // Each line containing '=' is split at its first '='. For example, "ServerPort =
                // 27000" gives key "ServerPort" and value "27000". The section header has no '='
                // and is skipped, and section names are not checked.
                return Import(() => File.ReadAllLines(path).Where(l => l.Contains("=")).Select(l => new KeyValuePair<string, string>(l.Substring(0, l.IndexOf('=')).Trim(), l.Substring(l.IndexOf('=') + 1).Trim())), path, out message);
            }

            public bool ExportXmlFile(string path, out string message)
            {
                // A null value is written as an empty Value attribute, so it reads back as ""
                // rather than null.
                return Export(() => new XElement("LicBConfiguration", values.Select(v => new XElement("Setting", new XAttribute("Name", v.Key), new XAttribute("Value", v.Value ?? string.Empty)))).Save(path), path, out message);
            }

            public bool ExportIniFile(string path, out string message)
            {
                // Writes "[LicenseBorrowing]" and then one Key=Value line per entry; a null value
                // gives "Key=".
                return Export(() => File.WriteAllLines(path, new[] { "[LicenseBorrowing]" }.Concat(values.Select(v => v.Key + "=" + v.Value))), path, out message);
            }

            private bool Import(Func<IEnumerable<KeyValuePair<string, string>>> read, string path, out string message)
            {
                try
                {
                    // The whole source is read into a list before the map is cleared, so a file
                    // that fails to load or parse leaves the current settings as they were.
                    List<KeyValuePair<string, string>> read1 = read().ToList();
                    values.Clear();
                    foreach (var pair in read1)
                    {
                        // When a name appears more than once, the last value wins.
                        values[pair.Key] = pair.Value;
                    }
                    // A missing or invalid server or port still returns true; only the message
                    // tells the caller about it.
                    message = IsValid ? string.Empty : "The configuration names no valid server and port: " + path;
                    return true;
                }
                catch (Exception ex)
                {
                    message = "Reading '" + path + "' failed: " + ex.Message;
                    return false;
                }
            }

            private static bool Export(Action write, string path, out string message)
            {
                try
                {
                    write();
                    message = string.Empty;
                    return true;
                }
                catch (Exception ex)
                {
                    message = "Writing '" + path + "' failed: " + ex.Message;
                    return false;
                }
            }

            /// <summary>
            /// A name that was never set or loaded gives null.
            /// </summary>
            private string Get([System.Runtime.CompilerServices.CallerMemberName] string name = null)
            {
                string value;
                return values.TryGetValue(name, out value) ? value : null;
            }

            private void Set(string value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
            {
                values[name] = value;
            }
        }
    }
}
