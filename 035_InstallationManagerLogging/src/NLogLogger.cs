/*
 * Writes log messages to a size-capped file through a private NLog factory, with the file target
 * wrapped for asynchronous writing. Construction configures that factory once by adding the target
 * and a rule for all levels, then logs a header line describing the process and the session
 * manager assembly. Every instance shares the static factory and logger, so later instances find
 * the named wrapper already present and skip setup. The log methods forward to the shared logger
 * only while the inherited Enabled flag is set, and a process-exit handler shuts the factory down
 * so queued messages reach the file.
 */
using torneTec.SessionManager.Logging;
using NLog;
using NLog.Targets.Wrappers;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using NLOG = NLog;
using ILogger = torneTec.SessionManager.Logging.ILogger;
using Logger = torneTec.SessionManager.Logging.Logger;


namespace InstallationManager.Logging
{
    public class NLogLogger : Logger
    {
        /// <summary>
        /// Kept apart from the global LogManager configuration, so the target and rule added here
        /// stay out of it.
        /// </summary>
        private static readonly LogFactory Factory = new LogFactory();
        /// <summary>
        /// GetCurrentClassLogger names this logger after the declaring class, and every log method
        /// writes through it.
        /// </summary>
        private static readonly NLOG.Logger LoggerInstance = Factory.GetCurrentClassLogger();

        private const string TargetName = "InstallationManager.Logging.NLogLogger.Target";
        /// <summary>
        /// Only the instance that created the target sets this field. Instances that found the
        /// target already present keep it null, so their OnLogFilePathChanged does nothing.
        /// </summary>
        private NLOG.Targets.FileTarget fileTarget;

        public NLogLogger()
        {
            Initialize();

            // Shutdown logmanager to ensure that log buffer will be flushed before process exit.
            AppDomain.CurrentDomain.ProcessExit += (sender, args) =>
            {
                // Each constructed instance subscribes one more such handler.
                LogManager.Shutdown();
                Factory.Shutdown();
            };
        }

        private void Initialize()
        {
            if (Factory.Configuration == null)
            {
                Factory.Configuration = new NLOG.Config.LoggingConfiguration();
            }

            var bAlreadyExists = false;
            // The search matches the async wrapper, because that is what is registered under
            // TargetName. The inner file target carries a different name.
            foreach (var target in Factory.Configuration.AllTargets)
            {
                if (target.Name == TargetName)
                {
                    bAlreadyExists = true;
                }
            }

            if (!bAlreadyExists)
            {
                // The file is archived once it passes 2,000,000 bytes, and at most one archive is
                // kept.
                var target = new NLOG.Targets.FileTarget($"FileTarget.{nameof(NLogLogger)}")
                {
                    FileName = LogFilePath,
                    Layout = "<LogItem>${longdate} Type=${level:padding=-7}ProcID=${processid:padding=-8}ThreadID=${threadid:padding=-4}Message=${message}\t${exception:format=@}<\\LogItem>",
                    MaxArchiveFiles = 1,
                    ArchiveAboveSize = 2000000
                };

                fileTarget = target;

                //Important, not to block since it is created during runtime
                var asyncTgt = new AsyncTargetWrapper(target) { Name = TargetName };
                // Without the wrapper, writes made from the calling thread would block on file
                // I/O.
                Factory.Configuration.AddTarget(TargetName, asyncTgt);
                Factory.Configuration.AddRuleForAllLevels(asyncTgt, GetType().FullName);

                // Existing loggers from this factory, including the static LoggerInstance, only
                // see the new target and rule after this call.
                Factory.ReconfigExistingLoggers();

                LoggerInstance.Info(GenerateLogFileInfo());
            }
        }

        private string GenerateLogFileInfo()
        {
            try
            {
                var sb = new StringBuilder();
                // A successful result looks like: LogFileInfo: followed by tab-separated
                // Key="value" pairs.
                sb.Append("LogFileInfo: ");

                var sessionManagerAssembly = typeof(Logger).Assembly;
                var fileVersionAttr = sessionManagerAssembly.GetCustomAttribute<AssemblyFileVersionAttribute>();

                Process curProcess = Process.GetCurrentProcess();
                if (curProcess.MainModule != null)
                {
                    var mainModulePath = curProcess.MainModule.FileName;
                    var mainModuleInfo = FileVersionInfo.GetVersionInfo(mainModulePath);
                    sb.Append("\tProcessName=\"");
                    sb.Append(curProcess.ProcessName);
                    sb.Append("\"");

                    sb.Append("\tMainModulePath=\"");
                    sb.Append(mainModulePath);
                    sb.Append("\"");

                    sb.Append("\tMainModuleProductName=\"");
                    sb.Append(mainModuleInfo.ProductName);
                    sb.Append("\"");

                    sb.Append("\tMainModuleProductVersion=\"");
                    sb.Append(mainModuleInfo.ProductVersion);
                    sb.Append("\"");

                    sb.Append("\tMainModuleFileVersion=\"");
                    sb.Append(mainModuleInfo.FileVersion);
                }
                sb.Append("\"");

                sb.Append("\tSessionManager=\"");
                sb.Append(sessionManagerAssembly.FullName);
                sb.Append("\"");

                sb.Append("\tFileVersion=\"");
                // If the assembly lacks the attribute, fileVersionAttr is null. The exception that
                // follows is caught like any other, and the fallback text is returned.
                sb.Append(fileVersionAttr.Version);
                sb.Append("\"");

                return sb.ToString();
            }
            catch (Exception)
            {
                return "<LogFileInfo>\tAn error occurred when creating log file information.\t</LogFileInfo>";
            }
        }

        protected override void OnLogFilePathChanged()
        {
            // Reads the field once, so the null check and the assignment use the same reference.
            var target = fileTarget;
            if (target != null)
            {
                target.FileName = LogFilePath;
                // The logger must be reconfigured so the new FileName takes effect.
                Factory.ReconfigExistingLoggers();
            }
        }

        public override void LogError(string message)
        {
            if (Enabled)
            {
                LoggerInstance.Error(message);
            }
        }

        /// <summary>
        /// Logging is always at Error level, whatever the error flag says.
        /// </summary>
        public override void LogException(bool error, string message, Exception ex)
        {
            if (Enabled)
            {
                LoggerInstance.Error(ex, message);
            }
        }

        public override void LogInfo(string message)
        {
            if (Enabled)
            {
                LoggerInstance.Info(message);
            }
        }

        public override void LogUserResponse(string message, bool error, string userResponse)
        {
            if (Enabled)
            {
                if (error)
                {
                    // For message "Remove files" and response "Yes", the logged text is "Remove
                    // files. UserResponse: Yes".
                    LoggerInstance.Error($"{message}. UserResponse: {userResponse}");
                }
                else
                {
                    LoggerInstance.Info($"{message}. UserResponse: {userResponse}");
                }
            }
        }
    }
}
