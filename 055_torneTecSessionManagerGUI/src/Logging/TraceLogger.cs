/*
 * Appends one timestamped line per call to InstallationManager.log under the user's temp folder,
 * at level Info or Error as the public method chooses. All writes go through Write, which holds a
 * lock so threads of this process do not interleave lines, creates the folder if needed, and
 * opens, appends and closes the file on each call.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace torneTec.SessionManagerGUI.Logging
{
    /// <summary>
    /// Writes the GUI's log InstallationManager.log (in the session manager temp folder), one line per entry.
    /// </summary>
    internal static class TraceLogger
    {
        private static readonly object sync = new object();

        internal static string LogFilePath
        {
            get { return Path.Combine(Path.GetTempPath(), "torneTec", "SessionManager", "InstallationManager.log"); }
        }

        internal static void LogInfo(string message)
        {
            Write("Info", message);
        }

        internal static void LogError(string message)
        {
            Write("Error", message);
        }

        internal static void LogExceptionAsInfo(string message, Exception ex)
        {
            Write("Info", message + "\t" + ex);
        }

        internal static void LogExceptionAsError(string message, Exception ex)
        {
            Write("Error", message + "\t" + ex);
        }

        internal static void LogUserResponse(string message, bool error, string userResponse)
        {
            Write(error ? "Error" : "Info", message + ". UserResponse: " + userResponse);
        }

        private static void Write(string type, string message)
        {
            lock (sync)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                // Fields are padded on the right to fixed widths: "Error" becomes "Error  " (7
                // characters) and process id 4321 fills 8; the time carries four fractional second
                // digits.
                File.AppendAllText(LogFilePath, string.Format("{0:yyyy-MM-dd HH:mm:ss.ffff} Type={1,-7}ProcID={2,-8}Message={3}{4}",
                    DateTime.Now, type, Process.GetCurrentProcess().Id, message, Environment.NewLine));
            }
        }
    }
}
