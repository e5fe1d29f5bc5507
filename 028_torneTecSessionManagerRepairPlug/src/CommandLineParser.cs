/*
 * Turns the program's argument array into flags and an optional log file path for Main to act on.
 * Parse must run once before any property is read; until then every flag is false and the strings
 * are null. Each argument is tested against the prefix patterns in a fixed order, and at most one
 * of the four commands may appear. Besides setting properties, Parse points the shared Logger at
 * the given log file as soon as a LogFilePath option is seen, so later log lines of the same run
 * are written there.
 */
using System;
using System.Text.RegularExpressions;

namespace torneTec.SessionManager.RepairPlugins
{
    internal class CommandLineParser
    {
        /// <summary>
        /// Kept exactly as passed in; null and an empty array are both treated as a request for
        /// help.
        /// </summary>
        private readonly string[] args;

        /// <summary>
        /// Each pattern is anchored only at the start, accepts '/' or '-' as the prefix and is
        /// case-sensitive, so '-Helpx' still counts as help while '-help' is an unknown option.
        /// </summary>
        private readonly Regex patternCommandExecute = new Regex("^[/-]Command:execute");
        /// <summary>
        /// The execute pattern also matches this option because it has no end anchor, which is why
        /// Parse tests this pattern before the execute one.
        /// </summary>
        private readonly Regex patternCommandExecuteCopyOriginal = new Regex("^[/-]Command:executeCopyOriginal");
        private readonly Regex patternCommandNoExecuteCopyOriginal = new Regex("^[/-]Command:noExecuteCopyOriginal");
        private readonly Regex patternCommandInfo = new Regex("^[/-]Command:info");
        private readonly Regex patternLogFilePath = new Regex("^[/-]LogFilePath:");
        private readonly Regex patternHelp = new Regex("^[/-]Help");
        private readonly Regex patternVersion = new Regex("^[/-]Version");

        internal CommandLineParser(string[] args)
        {
            this.args = args;
        }

        /// <summary>
        /// True once any of the four commands has been set; Parse uses it to reject a second
        /// command.
        /// </summary>
        private bool CommandRequested
        {
            get { return (CommandExecuteRequested || CommandExecuteCopyOriginalRequested || CommandNoExecuteCopyOriginalRequested || CommandInfoRequested); }
        }

        internal bool CommandExecuteRequested { get; private set; }

        internal bool CommandExecuteCopyOriginalRequested { get; private set; }

        internal bool CommandNoExecuteCopyOriginalRequested { get; private set; }

        internal bool CommandInfoRequested { get; private set; }

        internal string LogFilePath { get; private set; }

        /// <summary>
        /// Set even when nothing follows the colon, in which case LogFilePath is the empty string
        /// and the logger keeps its default path.
        /// </summary>
        internal bool LogFilePathRequested { get; private set; }

        internal bool VersionRequested { get; private set; }

        internal bool HelpRequested { get; private set; }

        /// <summary>
        /// Holds the text Main prints when Parse returns false; stays null after a successful
        /// parse.
        /// </summary>
        internal string ParseError { get; private set; }

        /// <summary>
        /// Returns false on the first unknown option or on any exception; flags set by arguments
        /// before the failing one stay set.
        /// </summary>
        internal bool Parse()
        {
            bool result = true;

            try
            {
                if (args == null || args.Length == 0)
                {
                    HelpRequested = true;
                }
                else
                {
                    foreach (string arg in args)
                    {
                        if (patternCommandExecuteCopyOriginal.IsMatch(arg))
                        {
                            // A second command of any kind throws here; the catch below replaces
                            // this text with a generic ParseError, so the specific reason reaches
                            // only the log.
                            if (CommandRequested)
                            {
                                throw new Exception("Only one command allowed.");
                            }
                            else
                            {
                                CommandExecuteCopyOriginalRequested = true;
                            }
                        }
                        else if (patternCommandExecute.IsMatch(arg))
                        {
                            if (CommandRequested)
                            {
                                throw new Exception("Only one command allowed.");
                            }
                            else
                            {
                                CommandExecuteRequested = true;
                            }
                        }
                        else if (patternCommandNoExecuteCopyOriginal.IsMatch(arg))
                        {
                            if (CommandRequested)
                            {
                                throw new Exception("Only one command allowed.");
                            }
                            else
                            {
                                CommandNoExecuteCopyOriginalRequested = true;
                            }
                        }
                        else if (patternCommandInfo.IsMatch(arg))
                        {
                            if (CommandRequested)
                            {
                                throw new Exception("Only one command allowed.");
                            }
                            else
                            {
                                CommandInfoRequested = true;
                            }
                        }
                        else if (patternLogFilePath.IsMatch(arg))
                        {
                            // '/LogFilePath:' and '-LogFilePath:' have the same length, so this
                            // strips either prefix; if the option is repeated, the last one wins.
                            LogFilePath = arg.Substring("-LogFilePath:".Length);
                            LogFilePathRequested = true;
                            // From here on the log is written to the given file.
                            if (LogFilePath.Length != 0)
                            {
                                // A relative path is resolved against the current working
                                // directory before it is handed to the logger.
                                SessionManager.Logging.Logger.Instance.LogFilePath = System.IO.Path.GetFullPath(LogFilePath);
                            }
                        }
                        else if (patternHelp.IsMatch(arg))
                        {
                            HelpRequested = true;
                        }
                        else if (patternVersion.IsMatch(arg))
                        {
                            VersionRequested = true;
                        }
                        else
                        {
                            string errorText = string.Format("Unknown command line option: '{0}'", arg);
                            SessionManager.Logging.Logger.Instance.LogError("An error occurred at method torneTec.SessionManager.RepairPlugins.CommandLineParser.Parse: " + errorText);

                            ParseError = errorText;
                            result = false;
                            // Stops at the first unknown option, so later arguments are not
                            // examined.
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ParseError = "Failed parsing command line arguments.";
                result = false;
                SessionManager.Logging.Logger.Instance.LogException(true, "Failed parsing command line arguments.", e);
            }

            return result;
        }
    }
}
