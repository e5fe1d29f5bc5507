/*
 * Declares the COM-visible contract of a project's configuration applications: the application
 * object with its file names, component managers and folder paths, the save and load steps for its
 * configuration, the collection that creates, opens and removes applications, and the dirty event
 * in both a .NET and a COM dispatch form. The folder kind enum selects which path
 * GetApplicationAbsDirPath and SetApplicationAbsDirPath read or write.
 */
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.ApplicationFrame
{
    /// <summary>The folders of an application (see CoreApplicationClass.Get/SetApplicationAbsDirPath).</summary>
    [ComVisible(true)]
    public enum EApplicationDirTypes
    {
        /// <summary>
        /// Without explicit values the members count up from zero in this order, so APPLICATION is
        /// 0 and APPLICATION_LOCALHWTOPOLOGIES is 6; reordering them changes the numbers COM
        /// clients see.
        /// </summary>
        APPLICATION,
        APPLICATION_SYSCODESTORE,
        APPLICATION_MAKEWORK,
        APPLICATION_APPLICATIONRESULTFLASH,
        APPLICATION_APPLICATIONRESULTRAM,
        APPLICATION_CONFIGURATIONROOT,
        APPLICATION_LOCALHWTOPOLOGIES,
    }

    /// <summary>One configuration application of a project.</summary>
    [ComVisible(true)]
    public interface ICoreApplication : ICoreNamedBaseObject
    {
        /// <summary>
        /// These name and file name properties are write-only; the interface offers no getter for
        /// them.
        /// </summary>
        string ApplicationType { set; }
        string ApplicationName { set; }
        string ConfigurationFileName { set; }
        string HWTopologyFileName { set; }
        string DeviceTopologyFileName { set; }
        string ExternalWiringFileName { set; }
        string ModelTopologyFileName { set; }
        object SystemConfigurationComp { get; }
        ICoreBaseObject BuildManagement { get; }
        object RTOSManagement { get; }
        object RTTManager { get; }
        object SimEngineManagement { get; }
        string GetApplicationAbsDirPath(EApplicationDirTypes ApplicationDirType);
        void SetApplicationAbsDirPath(EApplicationDirTypes ApplicationDirType, string val);
        string[] GetBuildResultFiles(string ApplicationVariant, string ResultType, bool ShowPath);
        string GetSnapshotFileName(string SnapshotFileType, bool ShowPath);
        string GetProcessorType();
        HWTCompatibility OnCompatibilityCheckAppl(IList treeRoots, IComparisonManager manager);
        void Download();
        void RemoveBuildDirectory();
        void RemoveApplication();
    }

    /// <summary>Saving, loading, importing and exporting the configuration of an application.</summary>
    [ComVisible(true)]
    public interface ISerializeApplication
    {
        bool PreSave();
        bool Save();
        void PostSave(bool Rollback);
        bool Load();
        bool NewConfiguration();
        bool RemoveConfiguration();
        bool ImportConfiguration(string ConfigurationFilePath);
        bool ExportConfiguration(string ConfigurationFilePath);
    }

    /// <summary>The collection of the applications of a project.</summary>
    [ComVisible(true)]
    public interface ICoreApplications : ICoreNamedBaseCollection
    {
        /// <summary>
        /// Item takes its index as object, leaving the index's form to the implementation.
        /// </summary>
        ICoreApplication Item(object Index);
        void Add(ICoreApplication Application);
        ICoreApplication Create(string name, string applicationType);
        ICoreApplication Open(string filename, string applicationType);
        /// <summary>
        /// The new modifier hides the Remove inherited from ICoreNamedBaseCollection, so callers
        /// holding this interface reach this declaration.
        /// </summary>
        new void Remove(object index);
    }

    /// <summary>Raised on the first change of the configuration after a save or load.</summary>
    public delegate void ICoreApplicationEvents_ConfigurationDirty();

    /// <summary>
    /// The .NET event form of the dirty notification, beside the dispatch interface that COM
    /// clients sink.
    /// </summary>
    [ComVisible(true)]
    public interface ICoreApplicationEvents
    {
        event ICoreApplicationEvents_ConfigurationDirty ConfigurationDirty;
    }

    /// <summary>The events of an application as COM clients sink them.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICoreApplicationEventsCOM
    {
        void ConfigurationDirty();
    }
}
