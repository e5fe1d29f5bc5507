// Stand-in for the frame program's ProjectExperiment coclass (the project manager object a
// component creates with no arguments): the stand-in frame's project manager over the current folder,
// with no core projects behind it. It is also the component support the ProjectExperiment component
// (006) hands its navigator control to: the stand-in frame has no control bar to put the control and
// its GUI elements in and no unsaved changes to ask about, so shutting down goes on. The navigator
// item support members that no job calls fail with E_NOTIMPL.
using System;
using torneTec.Common.DataTypes;
using torneTec.Common.Serialization;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.XDeskFrameLib2
{
    public class ProjectExperimentClass : FrameProjectManager, IProjectExperimentComponentSupport, IDSProjectExperimentSupport6
    {
        public ProjectExperimentClass()
            : base(null, Environment.CurrentDirectory)
        {
        }

        public void SetComponentSupport(object Control, object Application, int WindowHandle) { }
        public void StartupCompleted() { }
        public void ConnectToOtherComponents() { }
        public void DisconnectFromOtherComponents() { }
        public void InsertGuiElements() { }
        public void RemoveGuiElements() { }

        /// <summary>0 vetoes the shutdown; the stand-in has nothing to save first.</summary>
        public void ShutdownRequest(out int Cancel)
        {
            Cancel = 1;
        }

        public int CanHandleFile(string FileName, IDSNavigatorItem ParentItem) { throw NotServed(); }
        public int InsertItem(IDSNavigatorItem Item, IDSNavigatorItem ParentItem, int Flags) { throw NotServed(); }
        public int RemoveItem(IDSNavigatorItem Item) { throw NotServed(); }
        public void ReloadItemData(IDSNavigatorItem Item) { throw NotServed(); }
        public void ProvideCommands(IDSNavigatorItem Item, out IStrings Commands, out ILongs IDs, out ILongs Keys, out int Default) { throw NotServed(); }
        public void Command(IDSNavigatorItem Item, int CommandID) { throw NotServed(); }
        public IStrings QueryImplicitlyDependentFiles(IDSNavigatorItem Item) { throw NotServed(); }
        public void SaveItemData(IDSNavigatorItem Item) { throw NotServed(); }
        public int ReleaseFileForExternalUse(string FileName) { throw NotServed(); }
        public void SaveExperimentInformation(IDSSerialize Stream) { throw NotServed(); }
        public void ReadExperimentInformation(IDSSerialize Stream) { throw NotServed(); }
        public void SaveProjectInformation(IDSSerialize Stream) { throw NotServed(); }
        public void ReadProjectInformation(IDSSerialize Stream) { throw NotServed(); }
        public void GetReportContentProviders(out IStrings DisplayNames, out IStrings Settings) { throw NotServed(); }
        public string EditReportSettings(string DisplayName) { throw NotServed(); }
        public void CreateReport(string DisplayName, IDSReportCollector ReportStream) { throw NotServed(); }
        public void ProvideWizardPages(WizardType Purpose, out IUnknowns PPGObjects, out ILongs Priorities) { throw NotServed(); }
        public void ProvideCommandsMultipleItems(IUnknowns Items, out IStrings Commands, out ILongs IDs, out ILongs Keys, out int Default) { throw NotServed(); }
        public void CommandMultipleItems(IUnknowns Items, int CommandID) { throw NotServed(); }
        public int UpdateItem(IDSNavigatorItem Item) { throw NotServed(); }
        public ArtifactHandlingType AddArtifacts(IDSNavigatorItem Item) { throw NotServed(); }
        public MissingFileHandlingType HandleMissingFile(IDSNavigatorItem Item) { throw NotServed(); }
        public void ActivateItemByName(string ItemName) { throw NotServed(); }
        public string[] GetOpenDocumentKeys() { throw NotServed(); }
    }
}
