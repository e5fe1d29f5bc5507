/*
 * Routes log entries to the shared Logger.Instance at info, error or exception level, and keeps no
 * state of its own. Each level has a plain overload that passes the message on unchanged. It also
 * has typed overloads that first prefix the message through Format with the type's full name and,
 * if given, the method name.
 */
using System;
using torneTec.SessionManager.Logging;

namespace torneTec.SessionManager
{
    /// <summary>
    /// Writes log entries through Logger.Instance, naming the class and method they come from.
    /// </summary>
    public static class SessionManagerLogging
    {
        public static void WriteInfoLogEntry(string message)
        {
            Logger.Instance.LogInfo(message);
        }

        public static void WriteInfoLogEntry(Type type, string message, string method = null)
        {
            Logger.Instance.LogInfo(Format(type, method, message));
        }

        public static void WriteErrorLogEntry(string message)
        {
            Logger.Instance.LogError(message);
        }

        public static void WriteErrorLogEntry(Type type, string message, string method = null)
        {
            Logger.Instance.LogError(Format(type, method, message));
        }

        public static void WriteExceptionLogEntry(bool fatalError, string message, Exception ex)
        {
            Logger.Instance.LogException(fatalError, message, ex);
        }

        public static void WriteExceptionLogEntry(Type type, bool fatalError, Exception ex, string method = null)
        {
            Logger.Instance.LogException(fatalError, Format(type, method, "An error occurred."), ex);
        }

        public static void WriteExceptionLogEntry(Type type, bool fatalError, string message, Exception ex, string method)
        {
            Logger.Instance.LogException(fatalError, Format(type, method, message), ex);
        }

        /// <summary>
        /// For type A.B, method "Run" and message "done" this builds "Method A.B.Run: done"; with a
        /// null method it is "Method A.B: done". The type must not be null, since FullName is read.
        /// </summary>
        private static string Format(Type type, string method, string message)
        {
            return "Method " + type.FullName + (method == null ? string.Empty : "." + method) + ": " + message;
        }
    }
}
