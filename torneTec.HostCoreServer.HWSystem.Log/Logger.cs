/*
 * Gives each class a logger that writes every message through System.Diagnostics.Trace, so the
 * output goes wherever the configured trace listeners send it. The category of each line is the
 * level followed by the full name of the logging type. The formatted variants build their text
 * with the invariant culture.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace torneTec.HostCoreServer.HWSystem.Log
{
    /// <summary>A logger of the HW system, named after the class that logs.</summary>
    public interface ILogger
    {
        void Debug(string message);

        void DebugFormat(string format, params object[] args);

        void Warn(string message, Exception exception);

        void WarnFormat(string format, params object[] args);

        void ErrorFormat(string format, params object[] args);

        void Error(string message, Exception exception);
    }

    /// <summary>Gives the logger of a class; the messages go to the trace listeners.</summary>
    public static class LoggerFactory
    {
        public static ILogger GetLogger(Type type)
        {
            // Each call makes a new logger. A null type throws NullReferenceException here.
            return new TraceLogger(type.FullName);
        }

        private sealed class TraceLogger : ILogger
        {
            private readonly string name;

            internal TraceLogger(string name)
            {
                this.name = name;
            }

            public void Debug(string message)
            {
                // Debug("ready") from a logger of type A.B writes "ready" under the category
                // "DEBUG A.B".
                Trace.WriteLine(message, "DEBUG " + name);
            }

            public void DebugFormat(string format, params object[] args)
            {
                Debug(string.Format(CultureInfo.InvariantCulture, format, args));
            }

            public void Warn(string message, Exception exception)
            {
                // The exception's ToString, with its type, message and stack trace, follows ": ".
                // A null exception leaves just the message and the separator.
                Trace.WriteLine(message + ": " + exception, "WARN " + name);
            }

            public void WarnFormat(string format, params object[] args)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, format, args), "WARN " + name);
            }

            public void Error(string message, Exception exception)
            {
                Trace.WriteLine(message + ": " + exception, "ERROR " + name);
            }

            public void ErrorFormat(string format, params object[] args)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, format, args), "ERROR " + name);
            }
        }
    }
}
