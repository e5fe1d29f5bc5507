/*
 * Contract for the session manager's loggers: an on/off switch, a settable log file path and four
 * kinds of entry.
 */
using System;

namespace torneTec.SessionManager.Logging
{
    public interface ILogger
    {
        bool Enabled { get; set; }

        string LogFilePath { get; set; }

        void LogInfo(string message);

        void LogError(string message);

        void LogException(bool error, string message, Exception ex);

        void LogUserResponse(string message, bool error, string userResponse);
    }
}
