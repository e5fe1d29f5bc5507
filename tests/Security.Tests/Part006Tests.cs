using System;
using System.IO;
using torneTec.Hcs.CoreFrame;
using torneTec.HostCoreServer;
using torneTec.ProjectExperimentControls.ViewModel.Dialogs.ProjectSaveAs.ViewModel;
using torneTec.XDeskFrameLib2;
using Xunit;

namespace Security.Tests
{
    public class Part006Tests
    {
        /// <summary>
        /// Save-As name validation against the host's project manager: an empty name and the name
        /// of a project already in a registered root are refused with their messages.
        /// </summary>
        [Fact]
        public void SaveAsRefusesEmptyNameAndNameOfExistingProjectInRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "Part006-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "First"));
            Directory.CreateDirectory(Path.Combine(root, "Second"));
            ICoreManagement core = new CoreManagement();
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            string first = Path.Combine(root, "First", "First.xml");
            projects.Create("First", root).Save(first);
            projects.Remove("First");
            projects.Create("Second", root).Save(Path.Combine(root, "Second", "Second.xml"));
            projects.Remove("Second");
            var projectManager = new FrameProjectManager(projects, root);

            var viewModel = new SaveAsProjectViewModel(projectManager.Open(first)) { ProjectManager = projectManager };
            viewModel.SelectedRootDirectory = root;

            viewModel.Name = "";
            Assert.Equal("The name is empty.", viewModel.Validate(null, "Name"));
            viewModel.Name = "Second";
            Assert.Equal("The project already exists.", viewModel.Validate(null, "Name"));
            Assert.False(viewModel.IsValid);
        }

        /// <summary>
        /// Save-As name validation before a root folder is chosen (Load sets the name first): the
        /// name is refused with a message instead of the validation throwing.
        /// </summary>
        [Fact]
        public void SaveAsValidatesNameBeforeRootIsChosen()
        {
            string root = Path.Combine(Path.GetTempPath(), "Part006-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "First"));
            ICoreManagement core = new CoreManagement();
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            string first = Path.Combine(root, "First", "First.xml");
            projects.Create("First", root).Save(first);
            projects.Remove("First");
            var projectManager = new FrameProjectManager(projects, root);

            var viewModel = new SaveAsProjectViewModel(projectManager.Open(first)) { ProjectManager = projectManager };

            viewModel.Name = "Copy";
            Assert.NotEmpty(viewModel.Validate(null, "Name"));
            Assert.False(viewModel.IsValid);
        }
    }
}
