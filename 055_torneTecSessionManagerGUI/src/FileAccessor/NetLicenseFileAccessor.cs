/*
 * Writes and parses license.dat, the file that sends licence checks to a server. Write replaces
 * the whole file with the two-line form. Read takes the first line matching the SERVER pattern and
 * collects every other non-blank line, apart from USE_SERVER, as invalid content. Read reports
 * false both for an unreadable file and for a file with no SERVER line. GetTempLicenseDatFile
 * returns a unique path in the session manager temp folder.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using torneTec.SessionManagerGUI.UserMessages;

namespace torneTec.SessionManagerGUI.FileAccessor
{
    /// <summary>
    /// Reads and writes license.dat, the file that points the licence checks at a licence server:
    /// "SERVER &lt;name&gt; ANY &lt;port&gt;" followed by "USE_SERVER".
    /// </summary>
    internal static class NetLicenseFileAccessor
    {
        /// <summary>
        /// Group 1 is the server name and group 2 the port, and either may be empty. For example,
        /// "SERVER lic1 ANY 27000" gives "lic1" and "27000", while "SERVER ANY" matches with both
        /// groups empty.
        /// </summary>
        private static readonly Regex serverLine = new Regex(@"^SERVER[ \t]+(\S*)[ \t]*ANY[ \t]*(\S*)[ \t]*$");

        internal static bool Write(string path, string serverName, string serverPort)
        {
            try
            {
                // The values are placed as given. For example, name "lic1" and port "27000"
                // produce "SERVER lic1 ANY 27000" and then "USE_SERVER", each followed by the
                // platform newline.
                File.WriteAllText(path, string.Format("SERVER {0} ANY {1}{2}USE_SERVER{2}", serverName, serverPort, Environment.NewLine));
                return true;
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Writing license.dat failed: " + path, ex, true);
                return false;
            }
        }

        /// <summary>
        /// False when the file cannot be read or holds no SERVER line; invalidContent gets the
        /// lines that are neither SERVER nor USE_SERVER.
        /// </summary>
        internal static bool Read(string path, out string serverName, out string invalidContent, out string serverPort)
        {
            serverName = string.Empty;
            serverPort = string.Empty;
            var invalid = new StringBuilder();
            bool found = false;
            try
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    Match match = serverLine.Match(line.Trim());
                    // Only the first matching line is used; a second SERVER line falls to the else
                    // branch and is reported as invalid content.
                    if (!found && match.Success)
                    {
                        serverName = match.Groups[1].Value;
                        serverPort = match.Groups[2].Value;
                        found = true;
                    }
                    else if (line.Trim().Length > 0 && line.Trim() != "USE_SERVER")
                    {
                        invalid.AppendLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                // A read failure is logged, and the method then reports false whatever had been
                // found.
                MessageHandler.Instance.WriteExceptionToLog("Reading license.dat failed: " + path, ex, true);
                found = false;
            }
            invalidContent = invalid.ToString();
            return found;
        }

        internal static string GetTempLicenseDatFile()
        {
            string folder = ApplicationState.Instance.DemandSessionManagerTempFolder().FullName;
            // The GUID in "N" format (32 hex digits) keeps repeated calls from returning the same
            // file name.
            return Path.Combine(folder, Guid.NewGuid().ToString("N") + "_license.dat");
        }
    }
}
