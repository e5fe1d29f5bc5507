// Stand-in for the frame host's project manager service (the IDSProjectManager of the outside
// frame program): the members of the project manager interfaces this stand-in frame does not serve.
// They fail with E_NOTIMPL as the frame program's COM object would for a member it lacks.
// GetAllProjects lists the projects of a root folder: each sub-folder holding <name>.xml.
using System;
using System.IO;
using System.Linq;
using torneTec.Common.DataTypes;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.XDeskFrameLib2
{
    public partial class FrameProjectManager
    {
        public Projects GetAllProjects(string Root)
        {
            return new ProjectList(Directory.GetDirectories(Root)
                .Where(d => File.Exists(Path.Combine(d, Path.GetFileName(d) + ".xml")))
                .Select(d => new Project(null, Path.Combine(d, Path.GetFileName(d) + ".xml"))));
        }

        public int IsLoading() { throw NotServed(); }
        public int AddIcon(object IconHandle) { throw NotServed(); }
        public int AddIcons(object ImageListHandle) { throw NotServed(); }
        public IDSNavigatorItem NewItem() { throw NotServed(); }
        public int AddStateIcon(object StateIconHandle) { throw NotServed(); }
        public int AddStateIcons(object StateImageListHandle) { throw NotServed(); }
        public void RefreshViews() { throw NotServed(); }
        public IStrings EnumProjects(string Root) { throw NotServed(); }
        public IStrings EnumExperiments(string Root) { throw NotServed(); }
        public void LoadProjectAndExperiment(string Project, string Experiment, string Root) { throw NotServed(); }
        public int QuietMode { get { throw NotServed(); } set { throw NotServed(); } }
        public IDSProject CreateProject(string Root, string ProjectName) { throw NotServed(); }
        public IDSProject LoadBackupProject(string ArchivePathName, string Root) { throw NotServed(); }
        public void RemoveProject(string Root, string ProjectName) { throw NotServed(); }
        public IDSProject CopyProject(string ProjectToCopy, string NewProjectName) { throw NotServed(); }
        public void RenameProject(string ProjectToRename, string NewProjectName) { throw NotServed(); }
        public void SetDefaultIcon(int ItemType, int Flags, int FlagMask, int Icon) { throw NotServed(); }
        public void LockGuiUpdates(int Lock) { throw NotServed(); }
        public void ExportSubset(IDSNavigatorItem RootItem, NavigatorItems SelectionList, string FileExtension) { throw NotServed(); }
        public void ImportSubset(IDSNavigatorItem RootItem, IDSNavigatorItem PreferredTargetItem, string FileExtension) { throw NotServed(); }
        public void SetRequiredProjectDataVersion(string ComponentName, int RequiredVersion, DataVersionRequirementStrength RequirementStrength) { throw NotServed(); }
        public void SetRequiredExperimentDataVersion(string ComponentName, int RequiredVersion, DataVersionRequirementStrength RequirementStrength) { throw NotServed(); }
        public IStrings RecentExperimentsVersions { get { throw NotServed(); } }
        public void AddItemInfoElement(string ElementName, string InfoTemplate) { throw NotServed(); }
        public string GetNameFromBackupProject(string ArchivePathName) { throw NotServed(); }
        public void NewExperimentInteractive() { throw NotServed(); }
        public int CanExecuteNewExperiment() { throw NotServed(); }
        public void LoadRecentExperiment(int Index) { throw NotServed(); }
        public void ClearRecentExperimentList() { throw NotServed(); }
        public void DisplayPropertyFrame() { throw NotServed(); }
        public void LoadExperimentFromURI(string Uri, string Experiment) { throw NotServed(); }
        public int AddOverlayIcons(object ImageListHandle) { throw NotServed(); }
        public int CreateAndDisplayWizard(WizardType Purpose) { throw NotServed(); }
        public void DisplayPropertyFrameModal(object parentHwnd) { throw NotServed(); }
        public void HideControlBar() { throw NotServed(); }
        public void UpdateRecentList(string root, IDSProject project, IDSNavigatorItem item, string modfiedTimestamp, string openedTimestamp) { throw NotServed(); }
        public void LoadProjectAndActivateItem(string root, string projectName, string itemName, int itemType) { throw NotServed(); }
        public int IsVisible { get { throw NotServed(); } }
        public int AddOverlayIcon(object IconHandle) { throw NotServed(); }
        public int AutoLoadMruExperiment { get { throw NotServed(); } set { throw NotServed(); } }
        public int GetAutoSaveSettings(out int pVal) { throw NotServed(); }
        public int UseProjectFilter { get { throw NotServed(); } set { throw NotServed(); } }
        public int SplitterPosition { get { throw NotServed(); } set { throw NotServed(); } }
        public SplitterOrientation SplitterOrientation { get { throw NotServed(); } set { throw NotServed(); } }
        public int SplitterPositionTarget { get { throw NotServed(); } set { throw NotServed(); } }
        public void SetTargetSize(int newVal) { throw NotServed(); }
        public void SetAutoSaveSettings(int newVal, int lInterval) { throw NotServed(); }

        private sealed class ProjectList : Projects
        {
            private readonly Project[] items;

            internal ProjectList(System.Collections.Generic.IEnumerable<Project> items)
            {
                this.items = items.ToArray();
            }

            public int Count { get { return items.Length; } }

            public System.Collections.IEnumerator GetEnumerator()
            {
                return items.GetEnumerator();
            }
        }

        private sealed partial class Project : IDSNavigatorItem5
        {
            public string DisplayName { get { return Name; } set { throw NotServed(); } }
            public string ProjectRoot { get { return Path.GetDirectoryName(StoragePath); } }
            public string StoragePath { get { return Path.GetDirectoryName(FullPath); } set { throw NotServed(); } }
            public int Type { get { throw NotServed(); } set { throw NotServed(); } }
            public int Flags { get { throw NotServed(); } set { throw NotServed(); } }
            public IDSNavigatorItem Parent { get { throw NotServed(); } }
            public int DependencyOrderPosition { get { throw NotServed(); } set { throw NotServed(); } }
            public int UniqueID { get { throw NotServed(); } }
            public string EntityID { get { throw NotServed(); } }
            public int ExperimentCount { get { throw NotServed(); } }
            public IDSExperiment GetActiveExperiment() { throw NotServed(); }
            public IDSExperiment GetExperiment(int Index) { throw NotServed(); }
            public void AddItem(IDSNavigatorItem Item, IDSNavigatorItem ParentItem) { throw NotServed(); }
            public IDSNavigatorItem GetItem(IDSNavigatorItem Template, int IdType, int Flags) { throw NotServed(); }
            public void ActivateExperiment(string ExperimentName) { throw NotServed(); }
        }
    }
}
