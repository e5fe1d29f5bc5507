using System;
using System.Diagnostics;
using System.IO;

namespace torneTec.SessionManager.Logging
{
    /// <summary>
    /// Appends one line per entry to LogFilePath.
    /// </summary>
    internal class FileLogger : Logger
    {
        private readonly object sync = new object();

        public override void LogInfo(string message)
        {
            Write("Info", message);
        }

        public override void LogError(string message)
        {
            Write("Error", message);
        }

        public override void LogException(bool error, string message, Exception ex)
        {
            Write(error ? "Error" : "Info", message + "\t" + ex);
        }

        public override void LogUserResponse(string message, bool error, string userResponse)
        {
            Write(error ? "Error" : "Info", message + ". UserResponse: " + userResponse);
        }

        private void Write(string type, string message)
        {
            if (!Enabled)
            {
                return;
            }

            lock (sync)
            {
                // Callers log in their catch blocks too: a write that fails is dropped, never thrown.
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                    // Other writers (another logger, another process) may hold the file open too.
                    using (var writer = new StreamWriter(new FileStream(LogFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)))
                    {
                        writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss.ffff} Type={1,-7}ProcID={2,-8}Message={3}",
                            DateTime.Now, type, Process.GetCurrentProcess().Id, message);
                    }
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
