using System.Collections;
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
    }

    /// <summary>Where an item is added to or removed from.</summary>
    public enum ItemScope
    {
        scopeProject = 0,
        scopeExperiment = 1,
    }

    /// <summary>An element of the project tree: project, experiment or item.</summary>
    public interface IDSNavigatorItem
    {
        string Name { get; }
    }

    /// <summary>The items selected in the navigator.</summary>
    public interface NavigatorItems : IEnumerable
    {
        int Count { get; }
    }

    public interface IDSExperiment : IDSNavigatorItem
    {
    }

    public interface IDSProject : IDSNavigatorItem
    {
        /// <summary>The file the project is stored in.</summary>
        string FullPath { get; }
    }

    public interface IDSProject2 : IDSProject
    {
    }

    /// <summary>An application of a project.</summary>
    public interface IDSApplication
    {
        string Name { get; }
    }

    [Guid("6D3B2B40-7C1F-4E0E-9E52-4B0E8A2D5B01")]
    public interface IDSProjectManager
    {
    }

    public interface IDSProjectManager2 : IDSProjectManager
    {
        IDSProject GetActiveProject();
        void LoadRecentProjectWithActiveItem(int Index);
        IStrings RecentExperiments { get; }
        IStrings RecentExperimentsOpenDates { get; }
    }

    public interface IDSProjectManager3 : IDSProjectManager2
    {
    }

    public interface IDSProjectManager4 : IDSProjectManager3
    {
    }

    public interface IDSProjectManager5 : IDSProjectManager4
    {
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
    }

    /// <summary>Properties of the project manager: the folders projects are kept in.</summary>
    public interface IDSPEProperties5 : IDSPEProperties4
    {
        IStrings ProjectRootDirs { get; }
    }

    /// <summary>Events of the recent experiment list (connection point).</summary>
    [Guid("6D3B2B40-7C1F-4E0E-9E52-4B0E8A2D5B02")]
    public interface IDSRecentListEvents
    {
        void RecentListChanged();
    }

    /// <summary>Events of the project manager (connection point).</summary>
    [Guid("6D3B2B40-7C1F-4E0E-9E52-4B0E8A2D5B03")]
    public interface IDSProjectManagerEvents
    {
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
        void GainFocus(NavigatorItems selectedItems, int cookie);
        void LoseFocus(NavigatorItems selectedItems, int cookie);
    }

    public interface IDSProjectManagerEvents4 : IDSProjectManagerEvents3
    {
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
