/*
 * Gives automation code one shared ProjectApplicationAccess that forwards project commands to the
 * project manager in the process-wide service registry. Each use looks the manager up again under
 * IDSProjectManager's GUID and casts it to IDSProjectManager6, so a manager registered later is
 * found. The Is...Possible checks answer false while no manager is found, whereas the command
 * methods assume one is present.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.LicenseSet;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ConfigurationDesk
{
    /// <summary>The automation's access to the ConfigurationDesk project application.</summary>
    public static class CfgDeskAutomationClrInitializer
    {
        public static ProjectApplicationAccess ProjectApplicationAccess { get; } = new ProjectApplicationAccess();
    }

    /// <summary>
    /// The project commands of the application (new, open, save, close, import, export, recent list),
    /// run through the project manager the frame serves, and the application's licence check.
    /// </summary>
    public class ProjectApplicationAccess
    {
        private IDSProjectManager6 ProjectManager
        {
            // A registered service that does not implement IDSProjectManager6 gives null here,
            // just as no registration does.
            get { return new torneTec.Common.ServiceProvider.ServiceProvider().GetService(typeof(IDSProjectManager).GUID) as IDSProjectManager6; }
        }

        /// <summary>True when the ConfigurationDesk configuration licence is available.</summary>
        public bool CheckLicense()
        {
            var factory = new torneTec.Common.ServiceProvider.ServiceProvider().GetService(typeof(ILicenseSetFactory).GUID) as ILicenseSetFactory;
            if (factory == null)
            {
                // Without a registered licence factory the licence counts as unavailable.
                return false;
            }
            ILicenseSet licenseSet = factory.Create();
            licenseSet.AddLicense("CFD_CONFIGURATION", 25397);
            return licenseSet.CheckLicenses();
        }

        /// <summary>
        /// With no manager the null-conditional yields null, and null == 1 is false; the manager
        /// answers 1 when the command can run.
        /// </summary>
        public bool IsNewApplicationPossible() { return ProjectManager?.CanExecuteNewProjectAndExperiment() == 1; }
        public void CreateNewProjectInteractive() { ProjectManager.NewProjectAndExperimentInteractive(); }
        public bool IsOpenProjectPossible() { return ProjectManager?.CanExecuteLoadProjectAndExperiment() == 1; }
        public void OpenProject() { ProjectManager.LoadProjectAndExperimentInteractive(); }
        public bool IsSaveProjectPossible() { return ProjectManager?.CanExecuteSaveProject() == 1; }
        public void SaveProject() { ProjectManager.SaveProjectInteractive(); }
        /// <summary>
        /// Closing is possible whenever the manager holds an active project.
        /// </summary>
        public bool IsCloseProjectPossible() { return ProjectManager?.GetActiveProject() != null; }
        public void CloseProject() { ProjectManager.CloseProjectInteractive(); }
        public bool IsImportApplicationPossible() { return ProjectManager?.CanExecuteImportExperiment() == 1; }
        public void ImportApplication() { ProjectManager.ImportExperimentInteractive(); }
        public bool IsExportApplicationPossible() { return ProjectManager?.CanExecuteExportExperiment() == 1; }
        public void ExportApplication() { ProjectManager.ExportExperimentInteractive(); }
        public bool IsRecentProjectsPossible() { return ProjectManager != null; }

        /// <summary>Removes the projects from the recent list; an empty selection clears the list.</summary>
        public void RemoveFromRecentProjects(IEnumerable<string> projects)
        {
            // Fetched once so that the reading and every removal use the same manager.
            IDSProjectManager6 projectManager = ProjectManager;
            List<string> recent = projectManager.RecentExperiments.Cast<string>().ToList();
            // An empty selection picks every recent entry, which clears the list.
            List<string> remove = projects.Any() ? projects.ToList() : recent;
            // Runs from the end because removing an index shifts the later entries down: with
            // recent [A, B, C] and remove [A, C], index 2 drops C and then index 0 drops A.
            for (int index = recent.Count - 1; index >= 0; index--)
            {
                if (remove.Contains(recent[index]))
                {
                    projectManager.RemoveFromRecentExperimentList(index);
                }
            }
        }
    }
}
