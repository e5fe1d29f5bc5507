using System;
using System.IO;

namespace torneTec.SessionManager.Logging
{
    /// <summary>
    /// Base of the session manager's loggers. Instance is the logger every caller writes to; a
    /// host may put its own logger there, else a plain file logger is made on first use.
    /// </summary>
    public abstract class Logger : ILogger
    {
        private static Logger instance;

        private string logFilePath = Path.Combine(Path.GetTempPath(), "torneTec", "SessionManager", "SessionManager.log");

        public static Logger Instance
        {
            get { return instance ?? (instance = new FileLogger()); }
            set { instance = value; }
        }

        public bool Enabled { get; set; } = true;

        public string LogFilePath
        {
            get
            {
                return logFilePath;
            }
            set
            {
                logFilePath = value;
                OnLogFilePathChanged();
            }
        }

        protected virtual void OnLogFilePathChanged()
        {
        }

        public abstract void LogInfo(string message);

        public abstract void LogError(string message);

        public abstract void LogException(bool error, string message, Exception ex);

        public abstract void LogUserResponse(string message, bool error, string userResponse);
    }
}
