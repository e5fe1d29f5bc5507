using torneTec.SessionManagerGUI.Logging;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace torneTec.SessionManagerGUI.UserMessages
{
    /// <summary>
    /// Singleton class for handling event and file logs in a trace listener object
    /// The trace listener contains a file log named InstallationManager.log and a Eventlog(Application)
    /// </summary>
    public class MessageHandler
    {
        /// <summary>
        /// Singleton instance
        /// </summary>
        private static MessageHandler instance;
        public static MessageHandler Instance
        {
            get
            {
                // Lazy creation without a lock; the first access is expected from a single thread.
                if (instance == null)
                {
                    instance = new MessageHandler();
                }
                return instance;
            }
        }

        private string EventSourceName
        {
            get
            {
                return Properties.Resources.EventSourceName;
            }
        }
        private string LogName
        {
            get
            {
                return Properties.Resources.LogName;
            }
        }

        public MessageHandler() { }

        public void WriteExceptionToLog(string message, Exception ex, bool error)
        {
            if (error)
            {
                TraceLogger.LogExceptionAsError(message, ex);
            }
            else
            {
                TraceLogger.LogExceptionAsInfo(message, ex);
            }
        }

        public void WriteExceptionToLog(string message, Exception ex)
        {
            WriteExceptionToLog(message, ex, true);
        }

        public void WriteToLog(string message)
        {
            WriteToLog(message, true);
        }

        public void WriteToLog(string message, bool error)
        {
            if (error)
            {
                TraceLogger.LogError(message);
            }
            else
            {
                TraceLogger.LogInfo(message);
            }
        }

        /// <summary>
        /// This method both displays a user message and logs it with the result code (e.g. Yes, No) if applicable
        /// Should be used for user messages that require a yes or no response.
        /// </summary>
        /// <param name="message">The message to be displayed</param>
        /// <param name="caption">Window caption</param>
        /// <param name="msgBoxBtn">MessageBox button type</param>
        /// <param name="icon">MessageBox icon type</param>
        /// <param name="error">Info: false; Warning/Error: true</param>
        /// <returns></returns>
        public MessageBoxResult WriteToLogAndDisplay(string message, string caption, MessageBoxButton msgBoxBtn, MessageBoxImage icon, bool error)
        {
            // The dialog blocks until the user answers, and the response is logged only after
            // that, together with the message.
            MessageBoxResult responseResult = MessageBox.Show(message, caption, msgBoxBtn, icon);
            TraceLogger.LogUserResponse(message, error, responseResult.ToString());

            return responseResult;
        }

        /// <summary>
        /// Clear all entries in the log file
        /// </summary>
        internal void ClearTrace()
        {
            try
            {
                var info = new FileInfo(TraceLogger.LogFilePath);
                // A missing file means there is nothing to clear, and the log records nothing.
                if (info.Exists)
                {
                    info.Delete();
                    // This is written after the delete, so the entry starts a new log file instead
                    // of being wiped out.
                    TraceLogger.LogInfo("Clearing log file.");
                }
            }
            catch (Exception ex)
            {
                TraceLogger.LogExceptionAsError("Clearing log file failed.", ex);
            }
        }

        /// <summary>
        /// Display all entries in the log file using the viewer that is tied to ".log" files
        /// </summary>
        internal void ShowTrace()
        {
            try
            {
                TraceLogger.LogInfo("Launching viewer for log file.");
                // Opens the file through its shell file association, so a .log file with no
                // associated viewer throws into the catch handler.
                Process.Start(TraceLogger.LogFilePath);
            }
            catch (Exception ex)
            {
                TraceLogger.LogExceptionAsError("Launching viewer for log file failed.", ex);
                // Showing a dialog here lets the user see the failure, since the log itself could
                // not be opened.
                WriteToLogAndDisplay("Cannot display log file. Contact torneTec support.",
                                            Properties.Resources.IM_CaptionInstallationManager, MessageBoxButton.OK, MessageBoxImage.Error, true);
            }
        }
    }
}
