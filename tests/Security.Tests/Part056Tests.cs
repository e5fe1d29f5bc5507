/*
 * Drives a view manager hosted in an XDeskFrame from start to end. A real core management supplies
 * the project collection. A FrameProjectManager wraps that collection and is registered as the
 * IDSProjectManager service next to a licence-set factory, and then the frame builds its user
 * interface. Project commands are sent by id through the BackstageWrapper singleton. Their effects
 * are read back from the project manager's active project and from the recent list of the
 * BackstageViewStartPageData singleton. The Fact carries a Skip reason, so xUnit reports this test
 * as skipped and does not run its body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.LicenseSet;
using torneTec.Common.ServiceProvider;
using torneTec.ConfigurationDesk.ViewManager;
using torneTec.Hcs.CoreFrame;
using torneTec.HostCoreServer;
using torneTec.ProjectExperimentInternalLib5;
using torneTec.XDeskFrameLib2;
using Xunit;

namespace Security.Tests
{
    public class Part056Tests : IClassFixture<X11Display>
    {
        /// <summary>
        /// The view manager in the frame: its document type, the start page's recent list from the
        /// host's project manager, File commands run through the backstage wrapper, licence-gated
        /// commands hidden.
        /// </summary>
        [Fact(Skip = "Under Mono the backstage wrapper cannot load: BackstageViewStartPageManager holds its WPF backstage windows as fields (PresentationFramework is not in Mono), so ViewManager.SetSite swallows the TypeLoadException and subscribes nothing")]
        public void ViewManagerServesStartPageRecentListAndBackstageCommandsInTheFrame()
        {
            // A new GUID-named folder for each run keeps the files saved and exported in one run
            // apart from those of any other run.
            string root = Path.Combine(Path.GetTempPath(), "Part056-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            ICoreManagement core = new CoreManagement();
            // The project collection comes from the core component registered as
            // "CoreProjectManagement". The projects created on it below are the ones the frame's
            // project manager later opens from disk.
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            var projectManager = new FrameProjectManager(projects, root);
            var services = new ServiceProvider();
            // Each service is registered under the GUID of its interface type.
            services.RegisterService(projectManager, typeof(IDSProjectManager).GUID);
            services.RegisterService(new LicenseSetFactory(), typeof(ILicenseSetFactory).GUID);

            var frame = new XDeskFrame();
            var viewManager = new ViewManager();
            frame.AddComponent(viewManager);
            // The view manager is added as a component before the user interface is created. The
            // checks that follow read what the frame built.
            frame.CreateUserInterface();

            IDocumentTypeCheck(frame);
            Assert.Equal("ViewManager", viewManager.Name);

            // New (40700) is behind the licence: hidden and not run; the project is made by the host's manager
            projectManager.AskNewProject = () => "First";
            BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40700);
            // The ask callback would have supplied a name, yet there is still no active project,
            // so the New command did not run.
            Assert.Null(projectManager.GetActiveProject());
            Assert.False(BackstageWrapper.Instance.GetIsEnabledForCommand(40700));
            Assert.False(BackstageWrapper.Instance.GetIsEnabledForCommand(40742));

            // Both projects are saved to disk and then removed from the collection, so the Open
            // commands below have to load them from their files.
            string first = Path.Combine(root, "First.xml");
            string second = Path.Combine(root, "Second.xml");
            projects.Create("First", root).Save(first);
            projects.Remove("First");
            projects.Create("Second", root).Save(second);
            projects.Remove("Second");

            // Open (40701): the host's open dialog gives the file
            projectManager.AskProjectFile = () => first;
            // First is opened and then Second, which leaves Second active and puts the most
            // recently opened file at the head of the recent list.
            BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40701);
            projectManager.AskProjectFile = () => second;
            BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40701);
            Assert.Equal("Second", projectManager.GetActiveProject().Name);
            Assert.Equal(new[] { second, first }, BackstageViewStartPageData.Instance.RecentProjectExperimentCollection.Select(r => r.Path));

            // Save (40702) and Export (40713) of the active project
            Assert.True(BackstageWrapper.Instance.GetIsEnabledForCommand(40702));
            // Save asks for no path, while Export below takes its target path from AskProjectFile.
            BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40702);
            string export = Path.Combine(root, "Export.xml");
            projectManager.AskProjectFile = () => export;
            BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40713);
            Assert.True(File.Exists(export));

            // reopening the second entry of the start page's recent list (index 1) opens First
            BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40701, 1);
            Assert.Equal("First", projectManager.GetActiveProject().Name);
            // Reopening First moves it back to the front of the recent list.
            Assert.Equal(first, BackstageViewStartPageData.Instance.RecentProjectExperimentCollection[0].Path);
            frame.Shutdown();
        }

        /// <summary>
        /// Exactly one document type with id 38150 must exist, because Single throws for none or
        /// several. That type may be closed, but never created, opened, saved, saved as or printed.
        /// </summary>
        private static void IDocumentTypeCheck(XDeskFrame frame)
        {
            var type = frame.DocumentTypes.Single(t => t.Id == 38150);
            Assert.True(type.CanBeClosed);
            Assert.False(type.CanBeCreated || type.CanBeOpened || type.CanBeSaved || type.CanBeSavedAs || type.CanBePrinted);
        }
    }
}
