/*
 * Models one application and the collection that creates it, and answers download callbacks
 * through a small steerer class. CoreApplicationClass keeps directory paths and file names that
 * callers assign, a system configuration component, and an application storage registered with a
 * data storage manager. Both the component and the storage are created when ApplicationType is
 * set, so that setter must run before loading, saving, topology or processor queries. Save and
 * Load move the configuration file and the hardware topology through named configuration units
 * that are registered lazily once the root directory is known, while ImportConfiguration and
 * ExportConfiguration use the same XML tree that Read and Write build. CoreApplicationsClass
 * creates, names, parents and removes applications, and a renaming flag stops a rename's
 * remove/re-add cycle from tearing the application down.
 */
using torneTec.Common.MessageHandlerInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.DataStoring;
using torneTec.HostCoreServer.HWSystem.Configuration.Interfaces;
using torneTec.HostCoreServer.Serialization;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.ApplicationFrame.CoreApplicationManagement.Messages;
namespace torneTec.HostCoreServer.ApplicationFrame
{
    /// <summary>
    /// COM-visible application object that is also remotable through MarshalByRefObject; most state
    /// changes and queries run inside the CriticalSection lock.
    /// </summary>
    [ComSourceInterfaces(typeof(ICoreApplicationEventsCOM))]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(2)]
    [Guid("8DE2134B-34CC-44C1-9088-04737E92DC5B")]
    [ComVisible(true)]
    [ProgId("torneTecCore.CoreApplication")]
    public class CoreApplicationClass : MarshalByRefObject, ICoreApplication, ISerializeApplication, ICoreLabeledBaseObject, ICoreNamedBaseObject, ICoreBaseObject, ICoreApplicationEvents, ICoreNamedBaseObjectInternal, ICoreBaseObjectInternal, ICoreSerialize
    {
        /// <summary>
        /// Returned by Name, written to the XML "Name" attribute, and used as the base name for the
        /// build result files listed by GetBuildResultFiles.
        /// </summary>
        private string name = "";

        /// <summary>
        /// Created by the ApplicationType setter and null until then; Load, NewConfiguration,
        /// GetProcessorType and the HWTopologyFileName setter dereference it, and RemoveApplication
        /// clears it.
        /// </summary>
        private ISystemConfiguration systemConfiguration = null;

        /// <summary>
        /// Refreshed from systemConfiguration on every read of SystemConfigurationComp.
        /// </summary>
        private object systemConfigurationComp = null;

        private object simEngineManager = null;

        private object rtosManager = null;

        private object rttManager = null;

        private object fiuBuild = null;

        private object hwDiagnostic = null;

        /// <summary>
        /// Obtained from a factory loaded at run time in the ApplicationType setter; only its
        /// RegisterApplication result is used afterwards.
        /// </summary>
        private IDataStorageManager dataStorageManager = null;

        private ICoreBaseObject parent = null;

        private string applicationType;

        /// <summary>
        /// Derived from this object in the ApplicationType setter, then passed both to storage
        /// registration and to the system configuration constructor.
        /// </summary>
        private CfgDeskApplicationId applicationId;

        /// <summary>
        /// Storage that owns the "CONFIGURATION" and "HWTOPOLOGY" configuration units; its storage
        /// path follows the APPLICATION directory through SetApplicationAbsDirPath.
        /// </summary>
        private IApplicationStorage applStorage;

        private bool snapshotConfigUnitRegistered = false;

        /// <summary>
        /// These flags make RegisterConfigurationUnits register each unit at most once per
        /// instance, even though Save and Load call it every time.
        /// </summary>
        private bool configConfigUnitRegistered = false;

        private bool hwTopoConfigUnitRegistered = false;

        private bool modelTopoConfigUnitRegisterd = false;

        /// <summary>
        /// Set when the system configuration reports a change and cleared by Save and Load; while
        /// it is true, further change notifications do not raise ConfigurationDirty again.
        /// </summary>
        private bool dirty = false;

        /// <summary>
        /// True only while ApplicationName removes this object from its parent collection, so that
        /// RemoveApplication, which the collection calls, keeps every reference intact.
        /// </summary>
        private bool renaming = false;

        private string applicationRootDirectory = null;

        private string sysIntCodeDirectory = null;

        private string makeWorkDirectory = null;

        private string applicationResultFlashDir = null;

        private string applicationResultRamDir = null;

        private string configurationRootDir = null;

        private string hwTopologyDir = null;

        /// <summary>
        /// Both temporary directories are derived from the make-work directory whenever that
        /// directory is assigned.
        /// </summary>
        private string ramTmpBuildResultDir = null;

        private string ramToDeleteDir = null;

        private string configSnapTmpDir = null;

        private string configSnapToDeleteDir = null;

        /// <summary>
        /// While true, GetApplicationAbsDirPath returns the temporary flash and RAM result
        /// directories instead of the regular ones.
        /// </summary>
        private bool tmpBuildResultDirActive = false;

        /// <summary>
        /// A null or empty value makes Save, Load and unit registration skip the configuration part
        /// entirely; the hardware topology file name below has the same effect on the topology
        /// part.
        /// </summary>
        private string configurationFileName = null;

        private string hwTopologyFileName = null;

        private string applicationImageFileName = null;

        private string linkMapFileName = null;

        private IStorageTransaction storageTransaction = null;

        /// <summary>
        /// Extensions appended to Name; GetBuildResultFiles lists these files only when they
        /// already exist in the active RAM result directory.
        /// </summary>
        private static string RESULT_TYPE_CANCFG = ".cancfg";

        private static string RESULT_TYPE_LINCFG = ".lincfg";

        private static string RESULT_TYPE_ASMMDLDESC = ".xml";

        private static string RESULT_TYPE_VDB = ".vdb";

        private string hwType = "RapidPro";

        /// <summary>
        /// GetBuildResultFiles treats this variant or an empty string as RAM and returns an empty
        /// array for any other variant.
        /// </summary>
        private readonly string APPLICATION_VARIANT_RAM = "RAM";

        private string flashTmpBuildResultDir = "";

        private string infoApplicationFileName = "";

        /// <summary>
        /// Single lock object for this instance; it is exposed through the CriticalSection
        /// property, and nested calls on the same thread, such as Save into Write, re-enter it
        /// freely because Monitor locks are reentrant.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object criticalSection = new object();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected object CriticalSection => criticalSection;

        /// <summary>
        /// Leaves everything unset; CoreApplicationsClass.Create assigns ApplicationType right
        /// after construction, which creates the storage and configuration objects.
        /// </summary>
        public CoreApplicationClass()
        {
        }

        /// <summary>
        /// Returns true without checking anything, so it never blocks the Save that follows.
        /// </summary>
        public bool PreSave()
        {
            return true;
        }

        /// <summary>
        /// Registers the storage units, opens one transaction on the application storage, writes
        /// the configuration and the hardware topology into their own units, and commits. The
        /// return value is the commit result, and any exception turns it into false.
        /// </summary>
        public bool Save()
        {
            bool result = false;
            lock (CriticalSection)
            {
                try
                {
                    // The units must be registered before GetConfigurationUnit can find them
                    // below; this is a no-op while the application root directory is unset.
                    RegisterConfigurationUnits();
                    using (IStorageTransaction storageTransaction = ((IStoragePart)applStorage).BeginTransaction())
                    {
                        ITransactionToken transactionToken = storageTransaction.TransactionToken;
                        if (!string.IsNullOrEmpty(configurationFileName))
                        {
                            // SaveConfiguration resolves its storage item through the token's
                            // context, so the context has to point at the right unit before each
                            // part is written.
                            storageTransaction.SetTokenContext(applStorage.GetConfigurationUnit("CONFIGURATION"));
                            SaveConfiguration(transactionToken);
                        }
                        if (!string.IsNullOrEmpty(hwTopologyFileName))
                        {
                            storageTransaction.SetTokenContext(applStorage.GetConfigurationUnit("HWTOPOLOGY"));
                            ((ITopologyComponent)systemConfiguration.GetComponent(ComponentType.Hardware)).SaveTopology(transactionToken);
                        }
                        // An exception from either write jumps past Commit, leaving result false
                        // while the using block still disposes the transaction.
                        result = storageTransaction.Commit();
                    }
                }
                catch (torneTec.Common.MessageHandler.MessageWrapper.MessageException)
                {
                    result = false;
                }
                catch (Exception e)
                {
                    MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_E_SAVEAPPL(e.ToString()));
                    result = false;
                }
            }
            // Cleared whether or not the save succeeded, so the next configuration change raises
            // ConfigurationDirty again.
            dirty = false;
            return result;
        }

        public void PostSave(bool Rollback)
        {
        }

        /// <summary>
        /// Replaces the in-memory configuration with the stored one: it registers units, clears the
        /// current configuration, then loads the topology and the configuration file. A failure in
        /// either part is reported and makes the result false, but the other part is still
        /// attempted.
        /// </summary>
        public bool Load()
        {
            lock (CriticalSection)
            {
                bool result = true;
                RegisterConfigurationUnits();
                // Clearing first means that parts whose file name is empty end up empty instead of
                // keeping earlier content.
                systemConfiguration.RemoveConfiguration();
                if (!string.IsNullOrEmpty(hwTopologyFileName))
                {
                    string hwTopologyFilePath = Path.Combine(hwTopologyDir, hwTopologyFileName);
                    try
                    {
                        ITopologyComponent topologyComponent = (ITopologyComponent)systemConfiguration.GetComponent(ComponentType.Hardware);
                        IStoragePart configurationUnit = applStorage.GetConfigurationUnit("HWTOPOLOGY");
                        // The topology is read from the storage unit; hwTopologyFilePath is only
                        // used to name the file in the error message.
                        topologyComponent.LoadTopology(configurationUnit);
                    }
                    catch (Exception e)
                    {
                        MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_E_LOADINGCONFIGURATION(hwTopologyFilePath, e.Message));
                        result = false;
                    }
                }
                if (!string.IsNullOrEmpty(configurationFileName))
                {
                    string configurationFilePath = Path.Combine(configurationRootDir, configurationFileName);
                    try
                    {
                        // ImportConfiguration submits its own error and returns false on failure;
                        // a fresh configuration is then created so the application does not stay
                        // empty after RemoveConfiguration.
                        if (!ImportConfiguration(configurationFilePath))
                        {
                            result = false;
                            MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_W_NEWCONFIGURATION());
                            NewConfiguration();
                        }
                    }
                    catch (Exception e2)
                    {
                        MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_E_LOADINGCONFIGURATION(configurationFilePath, e2.Message));
                        result = false;
                    }
                }
                dirty = false;
                return result;
            }
        }

        /// <summary>
        /// Delegates to the system configuration and always returns true; it throws if
        /// ApplicationType has not been set yet.
        /// </summary>
        public bool NewConfiguration()
        {
            systemConfiguration.NewConfiguration();
            return true;
        }

        public bool RemoveConfiguration()
        {
            systemConfiguration.RemoveConfiguration();
            return true;
        }

        /// <summary>
        /// Parses the file as XML. A root node named "SystemParameters" marks the older format,
        /// which is handed to a migrator loaded at run time together with the hardware topology
        /// file path. Any other root is passed to Read. Every exception, including a missing
        /// migrator, is reported as a loading error and yields false.
        /// </summary>
        public bool ImportConfiguration(string ConfigurationFilePath)
        {
            lock (CriticalSection)
            {
                bool isConfigurationPreV31 = false;
                try
                {
                    using (StreamReader streamReader = new StreamReader(ConfigurationFilePath))
                    {
                        ICoreSerializeNode node = new XmlSerializer().Read(streamReader);
                        // Only the root name decides the format; the stream is closed before
                        // migration because the migrator reopens the file by its path.
                        if (node.Name == "SystemParameters")
                        {
                            isConfigurationPreV31 = true;
                        }
                        else
                        {
                            Read(node);
                        }
                    }
                    if (isConfigurationPreV31)
                    {
                        // The migrator type is loaded by name with an empty assembly name, and a
                        // null result is thrown below.
                        IMigrate obj = AssemblyLoader.CreateObjectFromAssembly<IMigrate>("torneTec.HostCoreServer.Migrate.MigrateHWSupport", "");
                        if (obj == null)
                        {
                            // This exception is caught by the catch in this same method, so the
                            // caller sees false together with a loading-error message.
                            throw new torneTec.Common.MessageHandler.MessageWrapper.MessageException(new COREAPPLMANAGEMENT_E_CREATIONFAILED("MigrateHWSupport"));
                        }
                        // Needs hwTopologyDir and hwTopologyFileName to be set; Path.Combine
                        // throws on null, and the catch below reports that as well.
                        string systemConfigurationFileName = Path.Combine(hwTopologyDir, hwTopologyFileName);
                        ISystemConfigurationComponent component = systemConfiguration.GetComponent(ComponentType.Hardware);
                        obj.ReadConfiguration(ConfigurationFilePath, systemConfigurationFileName, component);
                        return true;
                    }
                }
                catch (Exception e)
                {
                    MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_E_LOADINGCONFIGURATION(ConfigurationFilePath, e.Message));
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns false for a null or empty path; otherwise it overwrites the file with the same
        /// XML that Save stores. Exceptions from opening or writing the file are not caught here.
        /// </summary>
        public bool ExportConfiguration(string ConfigurationFilePath)
        {
            lock (CriticalSection)
            {
                if (!string.IsNullOrEmpty(ConfigurationFilePath))
                {
                    using (StreamWriter streamWriter = new StreamWriter(ConfigurationFilePath))
                    {
                        WriteConfiguration(streamWriter);
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Opens the item named configurationFileName in Create mode inside the unit the token
        /// currently points at, so the write belongs to the caller's transaction.
        /// </summary>
        private void SaveConfiguration(ITransactionToken transactionToken)
        {
            using (Stream stream = transactionToken.Context.GetStorageItem(configurationFileName).Open(StorageItemMode.Create, transactionToken))
            {
                using (StreamWriter streamWriter = new StreamWriter(stream))
                {
                    WriteConfiguration(streamWriter);
                }
            }
        }

        /// <summary>
        /// Builds an "Application" root node, lets Write fill in the name and the system
        /// configuration, and serializes it as XML; this is the tree that ImportConfiguration
        /// passes back to Read.
        /// </summary>
        private void WriteConfiguration(StreamWriter streamWriter)
        {
            ICoreSerializeNode coreSerializeNodeClass = new CoreSerializeNodeClass("Application");
            Write(coreSerializeNodeClass);
            XmlSerializer xmlSerializer = new XmlSerializer();
            xmlSerializer.Write(streamWriter, coreSerializeNodeClass);
        }

        public ICoreBaseObject BuildManagement => null;

        public object RTOSManagement => rtosManager;

        public object RTTManager => rttManager;

        public object SimEngineManagement => simEngineManager;

        /// <summary>
        /// Write-only. Each call loads the storage manager factory, registers this application with
        /// it, and creates a new system configuration bound to this object. The two parts run in
        /// separate try blocks, so a failure in the first is reported and the second is still
        /// attempted.
        /// </summary>
        public string ApplicationType
        {
            set
            {
                lock (CriticalSection)
                {
                    applicationType = value;
                    try
                    {
                        string typeName = "torneTec.HostCoreServer.DataStoring.DataStorageManagerFactory";
                        string dllName = "torneTec.Hcs.DataStorageManager.dll";
                        IDataStorageManagerFactory dataStorageManagerFactory = AssemblyLoader.CreateObjectFromAssemblyEx<IDataStorageManagerFactory>(typeName, dllName);
                        dataStorageManager = dataStorageManagerFactory.GetDataStorageManager();
                        // The id comes from this object itself, so the storage registration and
                        // the system configuration share the same identity.
                        applicationId = CfgDeskApplicationId.GetId(this);
                        // The storage starts at a fixed path that is replaced once the APPLICATION
                        // directory is assigned through SetApplicationAbsDirPath.
                        applStorage = dataStorageManager.RegisterApplication(applicationId, "d:\\temp");
                    }
                    catch (Exception e)
                    {
                        COREAPPLMANAGEMENT_E_CREATEAPPL applicationManagement_E_CREATEAPPL = new COREAPPLMANAGEMENT_E_CREATEAPPL("DataStorageManager", e.ToString());
                        MessageWrapper.SubmitMessage(applicationManagement_E_CREATEAPPL);
                    }
                    try
                    {
                        // If the storage block failed before GetId ran, applicationId keeps its
                        // previous value, which is null on a new instance.
                        object[] args = new object[2] { applicationId, applicationType };
                        systemConfiguration = AssemblyLoader.CreateObjectFromAssembly<ISystemConfiguration>("torneTec.HostCoreServer.SystemConfiguration.SystemConfiguration", "torneTec.Hcs.SystemConfiguration.dll", args);
                        systemConfiguration.ParentApplication = this;
                        // Routes change notifications from the configuration to
                        // OnConfigurationDirty, which turns them into this object's
                        // ConfigurationDirty event.
                        systemConfiguration.ConfigurationDirty += OnConfigurationDirty;
                    }
                    catch (Exception e2)
                    {
                        COREAPPLMANAGEMENT_E_CREATEAPPL applicationManagement_E_CREATEAPPL = new COREAPPLMANAGEMENT_E_CREATEAPPL("SystemConfiguration", e2.ToString());
                        MessageWrapper.SubmitMessage(applicationManagement_E_CREATEAPPL);
                    }
                    // For this one type string, the manager references are reset to null after the
                    // components are created.
                    if (value == "PSSC")
                    {
                        simEngineManager = null;
                        rtosManager = null;
                        rttManager = null;
                        fiuBuild = null;
                        hwDiagnostic = null;
                        applicationType = value;
                    }
                }
            }
        }

        public void Download()
        {
        }

        /// <summary>
        /// Maps a directory kind to its stored path; any other kind falls back to the application
        /// root. Both result directories switch to their temporary counterparts while
        /// tmpBuildResultDirActive is set.
        /// </summary>
        public string GetApplicationAbsDirPath(EApplicationDirTypes ApplicationDirType)
        {
            lock (CriticalSection)
            {
                switch (ApplicationDirType)
                {
                    case EApplicationDirTypes.APPLICATION:
                        return applicationRootDirectory;
                    case EApplicationDirTypes.APPLICATION_SYSCODESTORE:
                        return sysIntCodeDirectory;
                    case EApplicationDirTypes.APPLICATION_MAKEWORK:
                        return makeWorkDirectory;
                    case EApplicationDirTypes.APPLICATION_APPLICATIONRESULTFLASH:
                        if (tmpBuildResultDirActive)
                        {
                            return flashTmpBuildResultDir;
                        }
                        return applicationResultFlashDir;
                    case EApplicationDirTypes.APPLICATION_APPLICATIONRESULTRAM:
                        if (tmpBuildResultDirActive)
                        {
                            return ramTmpBuildResultDir;
                        }
                        return applicationResultRamDir;
                    case EApplicationDirTypes.APPLICATION_CONFIGURATIONROOT:
                        return configurationRootDir;
                    case EApplicationDirTypes.APPLICATION_LOCALHWTOPOLOGIES:
                        return hwTopologyDir;
                    default:
                        return applicationRootDirectory;
                }
            }
        }

        /// <summary>
        /// Reads the processor type from the hardware topology and returns an empty string when no
        /// topology is loaded. One identifier is replaced by another before returning, and
        /// OnCompatibilityCheckAppl compares against the replacement value.
        /// </summary>
        public string GetProcessorType()
        {
            IHardwareComponent hardwareComponent = (ITopologyComponent)systemConfiguration.GetComponent(ComponentType.Hardware) as IHardwareComponent;
            string processorType = "";
            if (hardwareComponent.Topology != null)
            {
                processorType = hardwareComponent.Topology.ProcessorType;
            }
            if (processorType == "DS0")
            {
                processorType = "DS2510";
            }
            return processorType;
        }

        /// <summary>
        /// Stores a path for one directory kind and ignores unknown kinds. Setting the root also
        /// moves the storage path, and setting the make-work directory recomputes both temporary
        /// RAM directories.
        /// </summary>
        public void SetApplicationAbsDirPath(EApplicationDirTypes ApplicationDirType, string val)
        {
            lock (CriticalSection)
            {
                switch (ApplicationDirType)
                {
                    case EApplicationDirTypes.APPLICATION:
                        applicationRootDirectory = val;
                        ((IStoragePart)applStorage).UpdateStoragePath(val);
                        break;
                    case EApplicationDirTypes.APPLICATION_SYSCODESTORE:
                        sysIntCodeDirectory = val;
                        break;
                    case EApplicationDirTypes.APPLICATION_MAKEWORK:
                        makeWorkDirectory = val;
                        // Plain concatenation, so a make-work directory "C:\Build" gives
                        // "C:\Build\Results.tmp" and "C:\Build\RDel.tmp".
                        ramTmpBuildResultDir = makeWorkDirectory + "\\Results.tmp";
                        ramToDeleteDir = makeWorkDirectory + "\\RDel.tmp";
                        break;
                    case EApplicationDirTypes.APPLICATION_APPLICATIONRESULTFLASH:
                        applicationResultFlashDir = val;
                        break;
                    case EApplicationDirTypes.APPLICATION_APPLICATIONRESULTRAM:
                        applicationResultRamDir = val;
                        break;
                    case EApplicationDirTypes.APPLICATION_CONFIGURATIONROOT:
                        configurationRootDir = val;
                        break;
                    case EApplicationDirTypes.APPLICATION_LOCALHWTOPOLOGIES:
                        hwTopologyDir = val;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns subDir relative to dir with a leading ".", comparing the prefix without regard
        /// to case. For example, dir "C:\App" and subDir "c:\app\Config" give ".\Config". If subDir
        /// does not start with dir, the result is an empty string.
        /// </summary>
        private string GetRelativeDirectory(string dir, string subDir)
        {
            string upperSubDir = subDir.ToUpper();
            string upperDir = dir.ToUpper();
            if (upperSubDir.StartsWith(upperDir))
            {
                int length = dir.Length;
                string result = subDir.Substring(length);
                result = "." + result;
                return result;
            }
            return "";
        }

        /// <summary>
        /// Registers the configuration and topology units as folders relative to the application
        /// root. It does nothing until the root directory is known, and it registers each unit only
        /// once and only when its file name is set.
        /// </summary>
        private void RegisterConfigurationUnits()
        {
            if (string.IsNullOrEmpty(applicationRootDirectory))
            {
                return;
            }
            if (!configConfigUnitRegistered && !string.IsNullOrEmpty(configurationFileName))
            {
                string relativeRootDir = GetRelativeDirectory(applicationRootDirectory, configurationRootDir);
                applStorage.RegisterConfigurationUnit("CONFIGURATION", relativeRootDir, PackageType.Folder);
                configConfigUnitRegistered = true;
            }
            if (!hwTopoConfigUnitRegistered && !string.IsNullOrEmpty(hwTopologyFileName))
            {
                _ = (ITopologyComponent)systemConfiguration.GetComponent(ComponentType.Hardware);
                string relativeTopoDir = GetRelativeDirectory(applicationRootDirectory, hwTopologyDir);
                applStorage.RegisterConfigurationUnit("HWTOPOLOGY", relativeTopoDir, PackageType.Folder);
                hwTopoConfigUnitRegistered = true;
            }
        }

        /// <summary>
        /// Write-only; the value takes effect on the next Save, Load or unit registration.
        /// </summary>
        public string ConfigurationFileName
        {
            set
            {
                lock (CriticalSection)
                {
                    configurationFileName = value;
                }
            }
        }

        /// <summary>
        /// Besides storing the name, it forwards the name to the hardware topology component, so it
        /// needs systemConfiguration to exist, meaning ApplicationType must already be set.
        /// </summary>
        public string HWTopologyFileName
        {
            set
            {
                lock (CriticalSection)
                {
                    hwTopologyFileName = value;
                    ITopologyComponent topologyComponent = (ITopologyComponent)systemConfiguration.GetComponent(ComponentType.Hardware);
                    if (topologyComponent != null)
                    {
                        topologyComponent.Filename = hwTopologyFileName;
                    }
                }
            }
        }

        public string DeviceTopologyFileName
        {
            set
            {
            }
        }

        public string ExternalWiringFileName
        {
            set
            {
            }
        }

        public string ModelTopologyFileName
        {
            set
            {
            }
        }

        /// <summary>
        /// Returns the current system configuration as an untyped object and caches it in the field
        /// on every read.
        /// </summary>
        public object SystemConfigurationComp
        {
            get
            {
                lock (CriticalSection)
                {
                    systemConfigurationComp = systemConfiguration;
                    return systemConfigurationComp;
                }
            }
        }

        /// <summary>
        /// Lists result file names for the RAM variant. An empty ResultType selects the standard
        /// set, and a specific value selects one entry. The .trc, map, .rta and .sdf names are
        /// added without checking the disk, while the extension-based ones are added only if the
        /// file exists. ShowPath prefixes a directory, and an empty prefix leaves the bare file
        /// name.
        /// </summary>
        public string[] GetBuildResultFiles(string ApplicationVariant, string ResultType, bool ShowPath)
        {
            lock (CriticalSection)
            {
                List<string> fileNames = new List<string>(6);
                if (ApplicationVariant == APPLICATION_VARIANT_RAM || ApplicationVariant == "")
                {
                    // The extension-based entries are checked and prefixed with this active
                    // directory, which may be the temporary one, while the fixed entries use
                    // applicationResultRamDir directly.
                    string activeRamResultDir = GetApplicationAbsDirPath(EApplicationDirTypes.APPLICATION_APPLICATIONRESULTRAM);
                    if (ResultType == "VARIABLE_DESCRIPTION" || ResultType == "")
                    {
                        fileNames.Add(Path.Combine(ShowPath ? applicationResultRamDir : "", Name + ".trc"));
                    }
                    // Example: with Name "Appl", an empty ResultType and ShowPath false, the list
                    // starts "Appl.trc", the link map name, "Appl.rta", "Appl.sdf", followed by
                    // whichever of .cancfg, .lincfg and .vdb exist on disk.
                    if ("MAP_FILE" == ResultType || "" == ResultType)
                    {
                        fileNames.Add(Path.Combine(ShowPath ? applicationResultRamDir : "", linkMapFileName));
                    }
                    if ("APPL_IMAGE" == ResultType || "" == ResultType)
                    {
                        fileNames.Add(Path.Combine(ShowPath ? applicationResultRamDir : "", Name + ".rta"));
                    }
                    if ("SDF_FILE" == ResultType || "" == ResultType)
                    {
                        fileNames.Add(Path.Combine(ShowPath ? applicationResultRamDir : "", Name + ".sdf"));
                    }
                    // The temporary image and the .xml description are returned only when
                    // requested explicitly, never for an empty ResultType.
                    if ("APPL_IMAGE_TEMP" == ResultType)
                    {
                        fileNames.Add(Path.Combine(ShowPath ? applicationResultRamDir : "", applicationImageFileName));
                    }
                    if ((ResultType == RESULT_TYPE_CANCFG || ResultType == "") && File.Exists(Path.Combine(activeRamResultDir, Name + RESULT_TYPE_CANCFG)))
                    {
                        fileNames.Add(Path.Combine(ShowPath ? activeRamResultDir : "", Name + RESULT_TYPE_CANCFG));
                    }
                    if ((ResultType == RESULT_TYPE_LINCFG || ResultType == "") && File.Exists(Path.Combine(activeRamResultDir, Name + RESULT_TYPE_LINCFG)))
                    {
                        fileNames.Add(Path.Combine(ShowPath ? activeRamResultDir : "", Name + RESULT_TYPE_LINCFG));
                    }
                    if (ResultType == RESULT_TYPE_ASMMDLDESC && File.Exists(Path.Combine(activeRamResultDir, Name + RESULT_TYPE_ASMMDLDESC)))
                    {
                        fileNames.Add(Path.Combine(ShowPath ? activeRamResultDir : "", Name + RESULT_TYPE_ASMMDLDESC));
                    }
                    if ((ResultType == RESULT_TYPE_VDB || ResultType == "") && File.Exists(Path.Combine(activeRamResultDir, Name + RESULT_TYPE_VDB)))
                    {
                        fileNames.Add(Path.Combine(ShowPath ? activeRamResultDir : "", Name + RESULT_TYPE_VDB));
                    }
                }
                // An unmatched variant or type yields an empty array rather than null.
                string[] resultFileNames = new string[fileNames.Count];
                fileNames.CopyTo(resultFileNames);
                return resultFileNames;
            }
        }

        /// <summary>
        /// Detaches the application from its parent, configuration, storage and managers so they
        /// can be released. It is skipped while renaming, because the rename immediately adds the
        /// same object back.
        /// </summary>
        public void RemoveApplication()
        {
            if (!renaming)
            {
                parent = null;
                systemConfiguration.ParentApplication = null;
                systemConfiguration = null;
                systemConfigurationComp = null;
                simEngineManager = null;
                rtosManager = null;
                rttManager = null;
                fiuBuild = null;
                hwDiagnostic = null;
                applStorage = null;
                applicationId = null;
            }
        }

        public void RemoveBuildDirectory()
        {
        }

        /// <summary>
        /// Write-only. When the parent is an application collection, the object is removed under
        /// its old name with renaming set, renamed, and added again so the collection sees the new
        /// name. Without such a parent, only the field changes.
        /// </summary>
        public string ApplicationName
        {
            set
            {
                ICoreApplications coreApplications = Parent as ICoreApplications;
                if (coreApplications != null)
                {
                    // Must be set before Remove, because the collection's Remove calls
                    // RemoveApplication, which would otherwise clear this object's references.
                    renaming = true;
                    coreApplications.Remove(Name);
                    renaming = false;
                    name = value;
                    coreApplications.Add(this);
                    return;
                }
                name = value;
            }
        }

        public string GetSnapshotFileName(string SnapshotFileType, bool ShowPath)
        {
            lock (CriticalSection)
            {
                return "";
            }
        }

        /// <summary>
        /// Raised at most once between a Save or Load and the next change, because of the dirty
        /// flag.
        /// </summary>
        public event ICoreApplicationEvents_ConfigurationDirty ConfigurationDirty;

        /// <summary>
        /// Sets dirty before raising the event, so a change made by a handler does not raise it
        /// again recursively. When there are no subscribers, dirty stays false.
        /// </summary>
        private void OnConfigurationDirty(object sender, EventArgs e)
        {
            if (this.ConfigurationDirty != null && !dirty)
            {
                dirty = true;
                this.ConfigurationDirty();
            }
        }

        /// <summary>
        /// Walks the child nodes of an "Application" node and hands each "SystemConfiguration"
        /// child to the system configuration when it supports ICoreSerialize; other children are
        /// skipped.
        /// </summary>
        public void Read(ICoreSerializeNode node)
        {
            lock (CriticalSection)
            {
                node.Attributes.Item("Name");
                foreach (ICoreSerializeNode childNode in node.Nodes)
                {
                    if (childNode.Name == "SystemConfiguration")
                    {
                        ICoreSerialize coreSerialize = systemConfiguration as ICoreSerialize;
                        if (coreSerialize != null)
                        {
                            coreSerialize.Read(childNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the Name attribute and, if the configuration supports ICoreSerialize, one
        /// "SystemConfiguration" child node, mirroring what Read consumes.
        /// </summary>
        public void Write(ICoreSerializeNode node)
        {
            lock (CriticalSection)
            {
                node.Attributes.Create("Name").Value = Name;
                ICoreSerialize coreSerialize = systemConfiguration as ICoreSerialize;
                if (coreSerialize != null)
                {
                    coreSerialize.Write(node.Nodes.Create("SystemConfiguration"));
                }
            }
        }

        /// <summary>
        /// Reports HWTDiffer with an unsupported-hardware warning context unless GetProcessorType
        /// returns the one accepted value; the context is opened and closed at once, so it only
        /// records the warning.
        /// </summary>
        public HWTCompatibility OnCompatibilityCheckAppl(IList treeRoots, IComparisonManager manager)
        {
            if (GetProcessorType() != "DS2510")
            {
                IMessageParameters parameters = new ApplicationMessageParameters(new COREAPPLMANAGEMENT_W_UNSUPPORTEDHARDWARE());
                string contextName = manager.OpenContext(parameters, "Application Management", 211, 6);
                manager.CloseContext(contextName);
                return HWTCompatibility.HWTDiffer;
            }
            return HWTCompatibility.HWTEqual;
        }

        /// <summary>
        /// Sets the name directly without the remove/re-add that ApplicationName does; Create uses
        /// it before the first Add.
        /// </summary>
        string ICoreNamedBaseObjectInternal.Name
        {
            set
            {
                name = value;
            }
        }

        public string Label => throw new Exception("The method or operation is not implemented.");

        public string Name => name;

        public ICoreBaseObject Parent => parent;

        public ICoreBaseObject RootObject => null;

        object ICoreNamedBaseObjectInternal.Parent
        {
            set
            {
                parent = (ICoreBaseObject)value;
            }
        }

        object ICoreBaseObjectInternal.Parent
        {
            set
            {
                parent = ((value != null) ? ((ICoreBaseObject)value) : null);
            }
        }

        public int Type => 27;

        public string UserLabel
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Returning null gives the remoting object an infinite lease, so it is not disconnected
        /// while clients still hold it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
    /// <summary>
    /// COM-visible collection that creates applications, gives them their name and parent, and
    /// tears them down on removal.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(2)]
    [Guid("05FE74E6-BC79-4742-9E9E-1AD23B066FA1")]
    [Serializable]
    [ComVisible(true)]
    [ProgId("torneTecCore.CoreApplications")]
    public class CoreApplicationsClass : CoreNamedBaseCollection<ICoreApplication>, ICoreApplications
    {
        public CoreApplicationsClass()
            : base(null, 0)
        {
        }

        /// <summary>
        /// The order matters: the type comes first because it creates the storage and
        /// configuration, the name is set before Add so the collection sees it, and the parent is
        /// set last.
        /// </summary>
        public ICoreApplication Create(string name, string applicationType)
        {
            lock (base.CriticalSection)
            {
                ICoreApplication coreApplication = new CoreApplicationClass();
                coreApplication.ApplicationType = applicationType;
                ((ICoreNamedBaseObjectInternal)coreApplication).Name = name;
                Add(coreApplication);
                ((ICoreBaseObjectInternal)coreApplication).Parent = this;
                return coreApplication;
            }
        }

        /// <summary>
        /// Only creates an application named after the file; it reads nothing from the file itself.
        /// </summary>
        public ICoreApplication Open(string filename, string applicationType)
        {
            lock (base.CriticalSection)
            {
                return Create(filename, applicationType);
            }
        }

        /// <summary>
        /// RemoveApplication runs before the item leaves the collection, so the application
        /// releases its references unless it is in the middle of a rename.
        /// </summary>
        public void Remove(object index)
        {
            lock (base.CriticalSection)
            {
                base.Item(index).RemoveApplication();
                base.Remove(index);
            }
        }

        ICoreApplication ICoreApplications.Item(object Index)
        {
            return base.Item(Index);
        }

        /// <summary>
        /// ApplicationName uses this explicit Add to put a renamed application back into the
        /// collection.
        /// </summary>
        void ICoreApplications.Add(ICoreApplication Application)
        {
            base.Add(Application);
        }
    }
    /// <summary>
    /// Answers queries raised during a download after a build, deciding from its constructor
    /// arguments whether a running application may be stopped.
    /// </summary>
    internal class DownloadAfterBuildSteerer : ISteerer
    {
        private readonly bool stopRunningApplication;

        private readonly string rtaFileName;

        internal DownloadAfterBuildSteerer(bool stopRunningApplication, string rtaFileName)
        {
            this.stopRunningApplication = stopRunningApplication;
            this.rtaFileName = rtaFileName;
        }

        /// <summary>
        /// Only "ApplicationConflictWarning" gets an answer: true if stopping the running
        /// application is allowed, otherwise an error naming the .rta file is submitted and false
        /// is returned. Every other name, including null, throws.
        /// </summary>
        public object Query(string name, params object[] args)
        {
            if (name != null)
            {
                switch (name)
                {
                    case "HardwareCompatibilityWarning":
                        throw new Exception("Unexpected download callback 'HardwareCompatibilityWarning'.");
                    case "ApplicationConflictWarning":
                        if (stopRunningApplication)
                        {
                            return true;
                        }
                        MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_E_RUNNINGAPPLICATION(rtaFileName));
                        return false;
                    case "ApplicationAlreadyLoaded":
                        throw new Exception("Unexpected download callback 'ApplicationAlreadyLoaded'.");
                }
            }
            throw new Exception("Unhandled Query() call: " + name);
        }

        /// <summary>
        /// Copies the collection into an object array so its elements become Query's separate
        /// arguments.
        /// </summary>
        public object QueryValue(string name, ICollection args)
        {
            return Query(name, new ArrayList(args).ToArray());
        }

        /// <summary>
        /// Unlike the overload above, this one passes the whole collection to the parent as a
        /// single argument.
        /// </summary>
        public object QueryValue(ISteerer parentSteerer, string name, ICollection args)
        {
            if (parentSteerer == null)
            {
                throw new ArgumentNullException("parentSteerer");
            }
            return parentSteerer.Query(name, new object[1] { args });
        }

        /// <summary>
        /// Error, Info, Trace and Warning each forward to their parent overload with this object;
        /// those overloads only reject a null parent and submit nothing.
        /// </summary>
        public void Error(string name, params object[] args)
        {
            Error(this, name, args);
        }

        public void Error(ISteerer parentSteerer, string name, params object[] args)
        {
            if (parentSteerer == null)
            {
                throw new ArgumentNullException("parentSteerer");
            }
        }

        public void Info(string name, params object[] args)
        {
            Info(this, name, args);
        }

        public void Info(ISteerer parentSteerer, string name, params object[] args)
        {
            if (parentSteerer == null)
            {
                throw new ArgumentNullException("parentSteerer");
            }
        }

        public void Trace(string name, params object[] args)
        {
            Trace(this, name, args);
        }

        public void Trace(ISteerer parentSteerer, string name, params object[] args)
        {
            if (parentSteerer == null)
            {
                throw new ArgumentNullException("parentSteerer");
            }
        }

        public void Warning(string name, params object[] args)
        {
            Warning(this, name, args);
        }

        public void Warning(ISteerer parentSteerer, string name, params object[] args)
        {
            if (parentSteerer == null)
            {
                throw new ArgumentNullException("parentSteerer");
            }
        }
    }
}
