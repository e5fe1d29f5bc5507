/*
 * Runs Python scripts listed in *.psxc XML files found in the ConfigurationDesk/Scripts folder
 * under the installation set path. Execute resolves four services by interface GUID through a new
 * ServiceProvider, and only when all four are present does it first read the whole script list and
 * then run it. ReadInputFiles collects at most one PluginScriptInfo per file through
 * ReadInputFile, and ExecuteScripts runs the entries, keeping a per-path settings flag under the
 * PluginScriptHelper section so that run-once scripts execute a single time across calls.
 * Successes and caught errors are reported through BackstageWrapper.SubmitMessage.
 */
using torneTec.Common.Configuration;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.PythonInterpreter;
using torneTec.Common.ServiceProvider;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace torneTec.ConfigurationDesk.ViewManager.PluginScriptHelper
{
    public class PluginScriptHelper
    {
        #region Public

        /// <summary>
        /// Executes the python scripts listed in the *.psxc files of
        /// the 'ConfigurationDesk/Scripts' folder of the installation set
        /// </summary>
        public static void Execute()
        {
            // Each lookup leaves its variable null when the provider returns null or an object
            // that does not implement the interface, because the as cast yields null.
            IPythonScriptExecutionProvider pythonScriptExecutionProvider = null;
            ServiceProvider serviceProvider = new ServiceProvider();
            object serviceProviderResult = serviceProvider.GetService(typeof(IPythonScriptExecutionProvider).GUID);
            if (serviceProviderResult != null)
            {
                pythonScriptExecutionProvider = serviceProviderResult as IPythonScriptExecutionProvider;
            }

            IEnvironmentAccessor environmentAccessor = null;
            serviceProviderResult = serviceProvider.GetService(typeof(IEnvironmentAccessor).GUID);
            if (serviceProviderResult != null)
            {
                environmentAccessor = serviceProviderResult as IEnvironmentAccessor;
            }

            IReadSettings readSettings = null;
            serviceProviderResult = serviceProvider.GetService(typeof(IReadSettings).GUID);
            if (serviceProviderResult != null)
            {
                readSettings = serviceProviderResult as IReadSettings;
            }

            IWriteSettings writeSettings = null;
            serviceProviderResult = serviceProvider.GetService(typeof(IWriteSettings).GUID);
            if (serviceProviderResult != null)
            {
                writeSettings = serviceProviderResult as IWriteSettings;
            }

            // All four services are required; if any one is missing, no file is read, no script
            // runs and only PluginScriptInternalError is submitted.
            if (pythonScriptExecutionProvider != null && environmentAccessor != null &&
                readSettings != null && writeSettings != null)
            {
                List<PluginScriptInfo> inputFiles = ReadInputFiles(environmentAccessor, readSettings, writeSettings);
                ExecuteScripts(environmentAccessor, pythonScriptExecutionProvider, readSettings, writeSettings, inputFiles);
            }
            else
            {
                BackstageWrapper.SubmitMessage("PluginScriptInternalError");
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Runs the entries in list order, where remove marks whether an entry runs. An Alyways
        /// entry runs on every call; a Once entry runs only when its stored value reads 0. The flag
        /// is written as 1 before the script runs, so a Once script whose execution throws is not
        /// tried again on later calls.
        /// </summary>
        private static void ExecuteScripts(IEnvironmentAccessor environmentAccessor, IPythonScriptExecutionProvider pythonScriptExecutionProvider,
                                           IReadSettings readSettings, IWriteSettings writeSettings, List<PluginScriptInfo> inputFiles)
        {
            foreach (PluginScriptInfo item in inputFiles)
            {
                bool remove = false;
                if (item.ExecutionType == PluginScriptExecutionType.Once)
                {
                    // The key is the relative path from the .psxc file and the default is 0. For
                    // example, on the first call no value is stored, 0 is read, 1 is written and
                    // the script runs; on the next call 1 is read and the script is skipped.
                    int alreadyExecuted = readSettings.ReadInt32("PluginScriptHelper", item.Path, 0);
                    if (alreadyExecuted == 0)
                    {
                        remove = true;
                        writeSettings.WriteInt32("PluginScriptHelper", item.Path, 1);
                    }
                }
                else
                {
                    remove = true;
                }

                if (remove == true)
                {
                    try
                    {
                        // Script paths are combined with the installation set path, not the
                        // Scripts folder; a rooted Path from the file is returned unchanged by
                        // Path.Combine.
                        string filepath = Path.Combine(environmentAccessor.InstallationSetPath, item.Path);
                        pythonScriptExecutionProvider.Execute(filepath, string.Empty, string.Empty);
                        BackstageWrapper.SubmitMessage("PluginScriptExecuted", null, filepath);
                    }
                    catch (System.Runtime.InteropServices.COMException exception)
                    {
                        BackstageWrapper.SubmitMessage("PluginScriptExecutionError", null, exception.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty list when the Scripts folder does not exist; otherwise it holds one
        /// entry for each *.psxc file for which ReadInputFile returns a non-null result.
        /// </summary>
        private static List<PluginScriptInfo> ReadInputFiles(IEnvironmentAccessor environmentAccessor, IReadSettings readSettings,
                                                             IWriteSettings writeSettings)
        {
            List<PluginScriptInfo> retList = new List<PluginScriptInfo>();

            DirectoryInfo inputDirInfo = new DirectoryInfo(Path.Combine(environmentAccessor.InstallationSetPath, "ConfigurationDesk", "Scripts"));
            if (inputDirInfo.Exists == false)
            {
                return retList;
            }

            foreach (FileInfo currentFile in inputDirInfo.GetFiles("*.psxc"))
            {
                PluginScriptInfo fileInfo = ReadInputFile(currentFile);
                if (fileInfo != null)
                {
                    retList.Add(fileInfo);
                }
            }

            return retList;
        }

        /// <summary>
        /// Parses one file as XML and returns the entry built from the last Script element that has
        /// a Path attribute. It returns null when no such element exists, or when loading fails
        /// with an XmlException, IOException or UnauthorizedAccessException; each of these three
        /// submits PluginScriptReadInputError with the file name and the exception message.
        /// </summary>
        private static PluginScriptInfo ReadInputFile(FileInfo fileInfo)
        {
            PluginScriptInfo retVal = null;
            try
            {
                using (FileStream stream = fileInfo.OpenRead())
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    // With XmlResolver null, external entities and DTDs referenced by the file are
                    // not resolved while loading.
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(stream);
                    // The //Script query matches Script elements at any depth, not only direct
                    // children of the root.
                    foreach (XmlNode element in xmlDocument.DocumentElement.SelectNodes("//Script"))
                    {
                        XmlNode path = element.Attributes.GetNamedItem("Path");
                        if (path != null)
                        {
                            string filepath = path.Value;
                            bool executeOnce = false;

                            XmlNode executeOnceNode = element.Attributes.GetNamedItem("ExecuteOnce");
                            // ExecuteOnce is optional and absent means Alyways; "true" matches in
                            // any letter case, "1" must match exactly, and any other value such as
                            // "yes" also means Alyways.
                            if (executeOnceNode != null)
                            {
                                // Always execute or execute only once
                                executeOnce = ((executeOnceNode.Value.ToLower() == "true") || (executeOnceNode.Value == "1"));
                            }

                            // Each matching element replaces retVal, so a file with two Script
                            // elements yields only the second one.
                            retVal = new PluginScriptInfo(filepath, executeOnce ? PluginScriptExecutionType.Once : PluginScriptExecutionType.Alyways);
                        }
                    }
                }
            }
            catch (XmlException exception)
            {
                Pair<string, object>[] messageArgs = new Pair<string, object>[]
                    {
                        new Pair<string, object>("File name: ", fileInfo.FullName),
                        new Pair<string, object>("Exception text: ", exception.Message)
                    };
                BackstageWrapper.SubmitMessage("PluginScriptReadInputError", messageArgs);
            }
            catch (IOException exception)
            {
                Pair<string, object>[] messageArgs = new Pair<string, object>[]
                    {
                        new Pair<string, object>("File name: ", fileInfo.FullName),
                        new Pair<string, object>("Exception text: ", exception.Message)
                    };
                BackstageWrapper.SubmitMessage("PluginScriptReadInputError", messageArgs);
            }
            catch (UnauthorizedAccessException exception)
            {
                Pair<string, object>[] messageArgs = new Pair<string, object>[]
                    {
                        new Pair<string, object>("FileName", fileInfo.FullName),
                        new Pair<string, object>("ExceptionMessage", exception.Message)
                    };
                BackstageWrapper.SubmitMessage("PluginScriptReadInputError", messageArgs);
            }

            return retVal;
        }

        #endregion
    }

    /// <summary>
    /// Pairs a script path as read from the Path attribute with its execution type; both values are
    /// set only in the constructor.
    /// </summary>
    public class PluginScriptInfo
    {
        public PluginScriptInfo(string path, PluginScriptExecutionType executionType)
        {
            this.Path = path;
            this.ExecutionType = executionType;
        }

        public string Path
        {
            get;
            private set;
        }

        public PluginScriptExecutionType ExecutionType
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Alyways runs a script on every call of Execute; Once runs it only while its settings flag
    /// still reads 0.
    /// </summary>
    public enum PluginScriptExecutionType
    {
        Alyways,
        Once,
    }
}
