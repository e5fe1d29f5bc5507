using System;
using System.IO;
using torneTec.Hcs.CoreFrame;
using torneTec.HostCoreServer;
using Xunit;

namespace Security.Tests
{
    public class Part043Tests
    {
        [Fact]
        public void ProjectManagerOfTheCoreCreatesSavesReopensListsAndClosesProjects()
        {
            ICoreManagement core = new CoreManagement();
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            string folder = Path.Combine(Path.GetTempPath(), "Part043-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                ICoreProject project = projects.Create("P1", folder);
                project.Applications.Create("A", "PSSC");
                string file = Path.Combine(folder, "P1.xml");
                project.Save(file);
                projects.Remove("P1");
                Assert.Equal(0, projects.Count);

                ICoreProject reopened = projects.Open(file);
                Assert.Equal("P1", reopened.Name);
                Assert.Equal(1, reopened.Applications.Count);
                Assert.Equal(new[] { "P1" }, (string[])projects.Names);
                projects.Remove("P1");
                Assert.Equal(0, projects.Count);

                // a wrong path gives the reader's error and adds nothing
                Assert.Throws<DirectoryNotFoundException>(() => projects.Open(Path.Combine(folder, "missing", "P1.xml")));
                Assert.Equal(0, projects.Count);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
