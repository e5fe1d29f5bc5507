/*
 * Console entry point that finds SessionManagerPlugin.dll files below major version 2 in custom
 * user installation sets and overwrites them with bytes embedded as a resource. Main parses the
 * arguments and prints version or help. If a command was given, it builds the target list through
 * CollectFilesToBeReplaced, which needs an initialized session manager and the lazily loaded
 * SolutionPaths from CustomInstallationSets.xml. Depending on the command, the files are listed,
 * backed up to '.old', or backed up and overwritten. The exit code reports syntax errors and other
 * failures.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using torneTec.SessionManager.Logging;
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManagerInterfaces.Enums;
using torneTec.SessionManager.RepairPlugins.Properties;

namespace torneTec.SessionManager.RepairPlugins
{
    public class Program
    {
        /// <summary>
        /// Exit codes returned by Main and listed in the usage text; a per-file failure that is
        /// rolled back still ends with Success.
        /// </summary>
        private const int Success = 0;
        private const int SyntaxError = -1;
        private const int Error = -2;

        /// <summary>
        /// Cache filled on first access of SolutionPaths; CollectSolutionPaths also assigns it
        /// directly.
        /// </summary>
        private static List<string> solutionPaths;

        internal static string FileVersion
        {
            get
            {
                return FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).FileVersion;
            }
        }

        internal static string ProductVersion
        {
            get
            {
                return FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).ProductVersion;
            }
        }
        /// <summary>
        /// Loads only while the cache is null, so after a failed load has reset it to null, the
        /// next access tries again.
        /// </summary>
        private static List<string> SolutionPaths
        {
            get
            {
                if (solutionPaths == null)
                {
                    solutionPaths = Program.CollectSolutionPaths();
                }

                return solutionPaths;
            }
        }

        protected static int Main(string[] args)
        {
            int returnValue = Success;

            string arguments = string.Empty;
            // Joins the arguments only for the log, each followed by a space, e.g.
            // {"-Command:info", "-Help"} gives "-Command:info -Help ".
            foreach (var arg in args)
            {
                arguments = arguments + arg + " ";
            }

            Logger.Instance.LogInfo("Method torneTec.SessionManager.RepairPlugins.Program.Main: Start. Command line arguments = " + arguments);
            Logger.Instance.LogInfo("RepairPlugins: ProductVersion = " + ProductVersion + ", FileVersion = " + FileVersion);

            try
            {
                CommandLineParser cmdLnParser = new CommandLineParser(args);

                // A failed parse ends the run at once with SyntaxError, before version, help or
                // any command is handled.
                if (cmdLnParser.Parse() == false)
                {
                    ConsoleWriter.WriteText(cmdLnParser.ParseError);
                    returnValue = SyntaxError;
                    Logger.Instance.LogError("An error occurred at method torneTec.SessionManager.RepairPlugins.Program.Main: Method will return with exit code " + returnValue.ToString() + ".");
                    return returnValue;
                }

                // Version, help and a command are not exclusive: a single invocation can print
                // version info and usage and then run the command.
                if (cmdLnParser.VersionRequested)
                {
                    ConsoleWriter.WriteVersionInfo();
                }

                if (cmdLnParser.HelpRequested)
                {
                    ConsoleWriter.WriteUsage();
                }

                if (cmdLnParser.CommandInfoRequested || cmdLnParser.CommandExecuteRequested ||
                    cmdLnParser.CommandExecuteCopyOriginalRequested || cmdLnParser.CommandNoExecuteCopyOriginalRequested)
                {
                    // The session manager and solution paths are built only when a command was
                    // given, so -Help or -Version alone touches no installation.
                    List<Tuple<FileInfo, byte[]>> dictionaryFiles = CollectFilesToBeReplaced(CreateSesssionManager());

                    if (cmdLnParser.CommandInfoRequested)
                    {
                        if(dictionaryFiles.Count == 0)
                        {
                            Logger.Instance.LogInfo("Method torneTec.SessionManager.RepairPlugins.Program.Main (Command:info): There are no files to be replaced.");
                            ConsoleWriter.WriteText("There are no files to be replaced.");
                        }
                        else
                        {
                            Logger.Instance.LogInfo("Method torneTec.SessionManager.RepairPlugins.Program.Main (Command:info): The following files would be replaced with the appropriate command:");
                            ConsoleWriter.WriteText("No files will be replaced! The following files would be replaced with the appropriate command:");
                            foreach (var file in dictionaryFiles)
                            {
                                Logger.Instance.LogInfo(file.Item1.FullName);
                                ConsoleWriter.WriteText(file.Item1.FullName);
                            }
                        }
                    }
                    else
                    {
                        if (dictionaryFiles.Count == 0)
                        {
                            Logger.Instance.LogInfo("Method torneTec.SessionManager.RepairPlugins.Program.Main: There are no files to be replaced.");
                            ConsoleWriter.WriteText("There are no files to be replaced.");
                        }
                        else
                        {
                            // Execute writes the new bytes and deletes the backup;
                            // executeCopyOriginal writes and keeps the backup;
                            // noExecuteCopyOriginal writes nothing and only leaves the backup.
                            // Info never reaches this branch.
                            bool doExecute = cmdLnParser.CommandExecuteRequested || cmdLnParser.CommandExecuteCopyOriginalRequested;
                            bool deleteCopy = cmdLnParser.CommandExecuteRequested;

                            if (doExecute)
                            {
                                Logger.Instance.LogInfo("The following files will now be replaced:");
                                ConsoleWriter.WriteText("The following files will now be replaced:");
                                foreach (var file in dictionaryFiles)
                                {
                                    Logger.Instance.LogInfo(file.Item1.FullName);
                                    ConsoleWriter.WriteText(file.Item1.FullName);
                                }
                            }

                            foreach (Tuple<FileInfo, byte[]> file in dictionaryFiles)
                            {
                                ConsoleWriter.WriteText("Processing file " + file.Item1.FullName);
                                Logger.Instance.LogInfo("Processing file " + file.Item1.FullName);
                                // The backup sits next to the plugin, e.g.
                                // ...\SessionManagerPlugin.dll.old, and any existing backup is
                                // overwritten.
                                string copyPath = file.Item1.FullName + (".old");
                                // This copy runs outside the inner try, so a failure here goes to
                                // the outer catch, which skips the remaining files and returns
                                // Error.
                                file.Item1.CopyTo(copyPath, true);
                                Logger.Instance.LogInfo("Copied file to " + copyPath);
                                FileInfo fileInfoCopy = new FileInfo(copyPath);
                                if (!deleteCopy)
                                {
                                    ConsoleWriter.WriteText("Copied file to " + copyPath);
                                }

                                try
                                {
                                    if (doExecute)
                                    {
                                        // Replaces the whole file with the embedded resource
                                        // bytes.
                                        File.WriteAllBytes(file.Item1.FullName, file.Item2);
                                        Logger.Instance.LogInfo("Replaced file " + file.Item1.FullName);
                                    }

                                    if (deleteCopy)
                                    {
                                        Logger.Instance.LogInfo("Deleting file " + fileInfoCopy.FullName);
                                        ConsoleWriter.WriteText("Deleting file " + fileInfoCopy.FullName);
                                        fileInfoCopy.Delete();
                                        Logger.Instance.LogInfo("Deleted file " + fileInfoCopy.FullName);
                                        ConsoleWriter.WriteText("Deleted file " + fileInfoCopy.FullName);
                                    }

                                    ConsoleWriter.WriteText("Processed file " + file.Item1.FullName);
                                    Logger.Instance.LogInfo("Processed file " + file.Item1.FullName);
                                }
                                catch(Exception e)
                                {
                                    Logger.Instance.LogException(true, "An error occurred while processing file " + file.Item1.FullName, e);
                                    Logger.Instance.LogInfo("Trying to restore the original file.");
                                    // Copies the backup back over the target, so a failure while
                                    // writing or while deleting the backup leaves the original
                                    // content in place; the loop then moves on to the next file.
                                    fileInfoCopy.CopyTo(file.Item1.FullName, true);
                                    Logger.Instance.LogInfo("Finished to restore the original file.");
                                    ConsoleWriter.WriteText("An error occurred. The original file will be kept.");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Instance.LogException(true, "An error occurred at method torneTec.SessionManager.RepairPlugins.Program.Main", e);

                ConsoleWriter.WriteText("An error occurred. Program will exit now.");
                returnValue = Error;
            }

            Logger.Instance.LogInfo("Method torneTec.SessionManager.RepairPlugins.Program.Main: End. Return value = " + returnValue.ToString() + ".");

            return returnValue;
        }

        private static ISessionManager CreateSesssionManager()
        {
            // The instance is initialized here because CollectFilesToBeReplaced reads its
            // InstallationSets right afterwards.
            ISessionManager localSessionManager = new InstallationSetServer();
            localSessionManager.Initialize();
            return localSessionManager;
        }

        /// <summary>
        /// Only custom user installation sets whose RootDirectory string exactly equals a
        /// SolutionPaths entry are considered; the comparison is case-sensitive and does not
        /// normalize trailing separators.
        /// </summary>
        private static List<Tuple<FileInfo, byte[]>> CollectFilesToBeReplaced(ISessionManager sessionManager)
        {
            List<Tuple<FileInfo, byte[]>> dictionaryFiles = new List<Tuple<FileInfo, byte[]>>();
            foreach (IInstallationSet installationSet in sessionManager.InstallationSets)
            {
                if (installationSet.Type == InstallationSetKind.CustomUserInstallationSet &&
                    SolutionPaths.Contains(installationSet.RootDirectory))
                {
                    string sessionManagerPluginPath =
                        installationSet.RootDirectory + "\\InstallationSet\\SessionManagerPlugins\\SessionManagerPlugin.dll";
                    if (File.Exists(sessionManagerPluginPath)
                        && FileVersionInfo.GetVersionInfo(sessionManagerPluginPath).FileMajorPart < 2)
                    {
                        FileInfo fileInfo = new FileInfo(sessionManagerPluginPath);

                        // Each entry pairs its target file with the same embedded replacement
                        // bytes.
                        dictionaryFiles.Add(new Tuple<FileInfo, byte[]>(fileInfo, Resources.Application_2_0_0_0));
                    }
                }
            }
            return dictionaryFiles;
        }

        /// <summary>
        /// Reads each CustomInstallationSet child element of the XML root and collects its
        /// InstallationRoot attribute.
        /// </summary>
        private static List<string> CollectSolutionPaths()
        {
            Logger.Instance.LogInfo("Method torneTec.SessionManager.RepairPlugins.Program.CollectSolutionPaths: Start.");

            try
            {
                if (solutionPaths == null)
                {
                    // If the XML file is missing, the list stays empty, so no installation set
                    // matches and nothing is replaced.
                    solutionPaths = new List<string>();

                    string pathSource = Constants.ProgramDataTornetecFolder + @"\CustomInstallationSets\CustomInstallationSets.xml";
                    if (File.Exists(pathSource))
                    {
                        foreach (XElement element in XElement.Load(pathSource).Elements("CustomInstallationSet"))
                        {
                            // An element without an InstallationRoot attribute makes Value throw;
                            // the catch below then discards all paths collected so far.
                            var path = element.Attribute("InstallationRoot").Value;
                            solutionPaths.Add(path);
                            Logger.Instance.LogInfo("Method torneTec.SessionManager.RepairPlugins.Program.CollectionSolutionPaths: Found solutions path '" + path + "'.");
                        }
                    }
                    else
                    {
                        Logger.Instance.LogInfo("Method torneTec.SessionManager.RepairPlugins.Program.CollectSolutionPaths: No file CustomInstallationSets.xml found. No existing plugin will be modified.");
                    }
                }

            }
            catch(Exception e)
            {
                // On any error the cache is reset to null and null is returned.
                solutionPaths = null;
                Logger.Instance.LogException(true, "An error occurred at method torneTec.SessionManager.RepairPlugins.Program.CollectSolutionPaths. No existing plugin will be modified.",e);
            }

            Logger.Instance.LogInfo("Method torneTec.SessionManager.RepairPlugins.Program.CollectSolutionPaths: End.");

            return solutionPaths;

        }
    }
}
