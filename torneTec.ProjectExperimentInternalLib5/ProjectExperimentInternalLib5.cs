/*
 * Declares the contracts of a project and experiment navigator: enums for update reasons and item
 * scopes, interfaces for the item tree (project, experiment, item), a chain of project manager
 * interfaces, event sink interfaces and NavigatorItemsClass, the only class with code.
 * IDSProjectManager2 to 6 each extend the previous one, as do IDSProjectManagerEvents2 to 4, so a
 * caller holding a later version can call every earlier member too. NavigatorItemsClass is an
 * ordered list behind the NavigatorItems coclass interface, and it is the type passed as a
 * selection list to ExportSubset and to the focus events.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.Common.DataTypes;

namespace torneTec.ProjectExperimentInternalLib5
{
    /// <summary>Why a project, experiment or item is updated.</summary>
    public enum UpdateReason
    {
        updOpen = 0,
        updClose = 1,
        updSave = 2,
        updRename = 3,
        updAddInformation = 4,
        eURObjectAdded = 5,
        eURObjectRemoved = 6,
        eURObjectSorted = 7,
        eURObjectCopied = 8,
        eURObjectImportCompleted = 9,
        eURfinished = 10,
        /// <summary>
        /// Shares the value 0 with updOpen, so both names are the same value and a switch cannot
        /// list both as separate cases.
        /// </summary>
        eURFileOpened = updOpen,
        /// <summary>
        /// Same value as updRename (3); an item renamed and a project renamed arrive as one reason
        /// value.
        /// </summary>
        eURObjectRenamed = updRename,
    }

    /// <summary>Where an item is added to or removed from.</summary>
    public enum ItemScope
    {
        scopeProject = 0,
        scopeExperiment = 1,
        dsNiscOPERATION = 2,
    }

    /// <summary>An element of the project tree: project, experiment or item.</summary>
    public interface IDSNavigatorItem
    {
        string DisplayName { get; set; }
        int Type { get; set; }
        int Flags { get; set; }
        /// <summary>
        /// Parent has no setter in this contract, so an item cannot be moved to another parent
        /// through it.
        /// </summary>
        IDSNavigatorItem Parent { get; }
        string StoragePath { get; set; }
        int DependencyOrderPosition { get; set; }
        int UniqueID { get; }
        string EntityID { get; }
        string Name { get; set; }
    }

    /// <summary>The items selected in the navigator (the type library's coclass interface).</summary>
    [ComImport, Guid("6D3B2B40-7C1F-4E0E-9E52-4B0E8A2D5B05"), CoClass(typeof(NavigatorItemsClass))]
    public interface NavigatorItems : IDSNavigatorItems
    {
    }

    /// <summary>A list of navigator items kept in order; Add puts an item at its 1-based position, 0 appends.</summary>
    public class NavigatorItemsClass : NavigatorItems
    {
        /// <summary>
        /// Holds the items in list order as placed by Add; Find reports positions in this list.
        /// </summary>
        private readonly List<IDSNavigatorItem> items = new List<IDSNavigatorItem>();

        public int Count { get { return items.Count; } }

        public void Add(IDSNavigatorItem item, int position)
        {
            // Turns the 1-based position into a list index and appends when the position is out of
            // range; with 3 items, position 1 inserts at index 0, position 3 at index 2 (before
            // the last item), and position 0, 4, 5 or a negative value all insert at index 3, the
            // end.
            items.Insert(position > 0 && position <= items.Count ? position - 1 : items.Count, item);
        }

        /// <summary>
        /// Uses List.IndexOf, so the match goes through the item's Equals, a missing item gives -1,
        /// and the index is 0-based, one less than the position Add takes for the same place.
        /// </summary>
        public int Find(IDSNavigatorItem item)
        {
            return items.IndexOf(item);
        }

        /// <summary>
        /// Enumerates the live list, so adding an item while a foreach runs over it makes the List
        /// enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public interface IDSExperiment : IDSNavigatorItem
    {
        int Active { get; }
        void AddItem(IDSNavigatorItem Item, IDSNavigatorItem ParentItem);

    }

    public interface IDSProject : IDSNavigatorItem
    {
        string ProjectRoot { get; }
        IDSExperiment GetActiveExperiment();
        IDSExperiment GetExperiment(int Index);
        int ExperimentCount { get; }
        void AddItem(IDSNavigatorItem Item, IDSNavigatorItem ParentItem);
        IDSNavigatorItem GetItem(IDSNavigatorItem Template, int IdType, int Flags);

        /// <summary>The file the project is stored in.</summary>
        string FullPath { get; }
    }

    /// <summary>
    /// Adds to IDSProject a way to choose the active experiment by its name rather than by index.
    /// </summary>
    public interface IDSProject2 : IDSProject
    {
        void ActivateExperiment(string ExperimentName);

    }

    /// <summary>An application of a project.</summary>
    public interface IDSApplication
    {
        string Name { get; }
    }

    [Guid("6D3B2B40-7C1F-4E0E-9E52-4B0E8A2D5B01")]
    public interface IDSProjectManager
    {
        int IsLoading();
        int AddIcon(object IconHandle);
        int AddIcons(object ImageListHandle);
        IDSNavigatorItem NewItem();
        int AddStateIcon(object StateIconHandle);
        int AddStateIcons(object StateImageListHandle);
        void RefreshViews();

    }

    public interface IDSProjectManager2 : IDSProjectManager
    {
        IStrings EnumProjects(string Root);
        IStrings EnumExperiments(string Root);
        void LoadProjectAndExperiment(string Project, string Experiment, string Root);
        int QuietMode { get; set; }

        IDSProject GetActiveProject();
        void LoadRecentProjectWithActiveItem(int Index);
        IStrings RecentExperiments { get; }
        IStrings RecentExperimentsOpenDates { get; }
    }

    public interface IDSProjectManager3 : IDSProjectManager2
    {
        IDSProject CreateProject(string Root, string ProjectName);
        IDSProject LoadBackupProject(string ArchivePathName, string Root);
        void RemoveProject(string Root, string ProjectName);
        IDSProject CopyProject(string ProjectToCopy, string NewProjectName);
        void RenameProject(string ProjectToRename, string NewProjectName);
        void SetDefaultIcon(int ItemType, int Flags, int FlagMask, int Icon);
        void LockGuiUpdates(int Lock);

    }

    public interface IDSProjectManager4 : IDSProjectManager3
    {
        /// <summary>
        /// SelectionList is the NavigatorItems interface, which NavigatorItemsClass implements, so
        /// a list filled with Add can be passed here.
        /// </summary>
        void ExportSubset(IDSNavigatorItem RootItem, NavigatorItems SelectionList, string FileExtension);
        void ImportSubset(IDSNavigatorItem RootItem, IDSNavigatorItem PreferredTargetItem, string FileExtension);
        void SetRequiredProjectDataVersion(string ComponentName, int RequiredVersion, DataVersionRequirementStrength RequirementStrength);
        void SetRequiredExperimentDataVersion(string ComponentName, int RequiredVersion, DataVersionRequirementStrength RequirementStrength);

    }

    /// <summary>
    /// Most Interactive methods here have a matching CanExecute query returning int;
    /// CloseProjectInteractive has no such query in this interface.
    /// </summary>
    public interface IDSProjectManager5 : IDSProjectManager4
    {
        IStrings RecentExperimentsVersions { get; }
        Projects GetAllProjects(string Root);
        void AddItemInfoElement(string ElementName, string InfoTemplate);
        string GetNameFromBackupProject(string ArchivePathName);
        void NewExperimentInteractive();
        int CanExecuteNewExperiment();
        void LoadRecentExperiment(int Index);
        void ClearRecentExperimentList();
        void DisplayPropertyFrame();
        void LoadExperimentFromURI(string Uri, string Experiment);

        int RecentExperimentListSize { get; set; }
        IStrings RecentExperimentsSavedDates { get; }
        void RemoveFromRecentExperimentList(int Index);
        void LoadProjectAndExperimentInteractive();
        void LoadProjectAndExperimentFromBackupInteractive();
        void ManageProjectsInteractive();
        void ImportExperimentInteractive();
        void NewProjectAndExperimentInteractive();
        void SaveProjectInteractive();
        void SaveProjectAsInteractive();
        void CloseProjectInteractive();
        void BackupProjectInteractive();
        void ExportExperimentInteractive();
        int CanExecuteLoadProjectAndExperiment();
        int CanExecuteImportExperiment();
        int CanExecuteNewProjectAndExperiment();
        int CanExecuteSaveProject();
        int CanExecuteExportExperiment();
        int CanExecuteLoadProjectAndExperimentFromBackup();
        int CanExecuteManageProjects();
        int CanExecuteBackupProject();
        int CanExecuteSaveProjectAs();
    }

    public interface IDSProjectManager6 : IDSProjectManager5
    {
        int AddOverlayIcons(object ImageListHandle);
        int CreateAndDisplayWizard(WizardType Purpose);
        void DisplayPropertyFrameModal(object parentHwnd);
        void HideControlBar();
        /// <summary>
        /// The two timestamps are passed as strings, so their text format is whatever caller and
        /// implementer agree on.
        /// </summary>
        void UpdateRecentList(string root, IDSProject project, IDSNavigatorItem item, string modfiedTimestamp, string openedTimestamp);
        void LoadProjectAndActivateItem(string root, string projectName, string itemName, int itemType);
        int IsVisible { get; }
        int AddOverlayIcon(object IconHandle);

    }

    /// <summary>Properties of the project manager: the folders projects are kept in.</summary>
    public interface IDSPEProperties5 : IDSPEProperties4
    {
        int SplitterPosition { get; set; }
        SplitterOrientation SplitterOrientation { get; set; }
        int SplitterPositionTarget { get; set; }
        void SetTargetSize(int newVal);
        void SetAutoSaveSettings(int newVal, int lInterval);

    }

    /// <summary>Events of the recent experiment list (connection point).</summary>
    [Guid("6D3B2B40-7C1F-4E0E-9E52-4B0E8A2D5B02")]
    public interface IDSRecentListEvents
    {
        /// <summary>
        /// Carries no data, so a listener learns what changed only by reading the recent lists from
        /// the project manager again.
        /// </summary>
        void RecentListChanged();
    }

    /// <summary>Events of the project manager (connection point).</summary>
    [Guid("6D3B2B40-7C1F-4E0E-9E52-4B0E8A2D5B03")]
    public interface IDSProjectManagerEvents
    {
        /// <summary>
        /// The -ing and -ed members come in pairs; project, experiment and item update pairs take
        /// the same arguments, but for adding only ItemAdding carries the scope and for removing
        /// only ItemRemoved does.
        /// </summary>
        void ProjectUpdating(IDSProject project, UpdateReason reason);
        void ProjectUpdated(IDSProject project, UpdateReason reason);
        void ExperimentUpdating(IDSExperiment experiment, UpdateReason reason);
        void ExperimentUpdated(IDSExperiment experiment, UpdateReason reason);
        void ItemAdding(IDSNavigatorItem item, ItemScope scopeAddingInto);
        void ItemAdded(IDSNavigatorItem item);
        void ItemRemoving(IDSNavigatorItem item, int filleWillBeDeleted);
        void ItemRemoved(IDSNavigatorItem item, ItemScope scopeRemovedFrom, int filleWillBeDeleted);
        void ItemUpdating(IDSNavigatorItem item, UpdateReason reason);
        void ItemUpdated(IDSNavigatorItem item, UpdateReason reason);
    }

    public interface IDSProjectManagerEvents2 : IDSProjectManagerEvents
    {
        int ProjectActionFinished(IDSProject project, UpdateReason reason, int turn);
        int ExperimentActionFinished(IDSExperiment experiment, UpdateReason reason, int turn);
        void ProjectRootUpdating();
        void ProjectRootUpdated();
    }

    public interface IDSProjectManagerEvents3 : IDSProjectManagerEvents2
    {
        /// <summary>
        /// Both focus events pass the selected items together with an int cookie.
        /// </summary>
        void GainFocus(NavigatorItems selectedItems, int cookie);
        void LoseFocus(NavigatorItems selectedItems, int cookie);
    }

    public interface IDSProjectManagerEvents4 : IDSProjectManagerEvents3
    {
        /// <summary>
        /// The backup events pass the full archive path; ProjectOpeningFromBackup gives the project
        /// only as a name, while ProjectOpenedFromBackup passes the IDSProject itself.
        /// </summary>
        void ActiveProjectBackingUp(string fullArchivePath);
        void ActiveProjectBackedUp(string fullArchivePath);
        void ProjectOpeningFromBackup(string projectName, string fullArchivePath);
        void ProjectOpenedFromBackup(IDSProject project, string fullArchivePath);
    }

    /// <summary>The project application object behind the application manager.</summary>
    public interface _ProjectApplication
    {
    }
}
