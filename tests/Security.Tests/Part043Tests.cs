using System;
using System.IO;
using torneTec.Hcs.CoreFrame;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;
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

        [Fact]
        public void ProjectWithTwoApplicationsReopensWithTheirNamesAndConfigurations()
        {
            ICoreManagement core = new CoreManagement();
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            string folder = Path.Combine(Path.GetTempPath(), "Part043-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                ICoreProject project = projects.Create("Bench", folder);
                foreach (string name in new[] { "RigAlpha", "RigBeta" })
                {
                    ISystemConfiguration sc = (ISystemConfiguration)project.Applications.Create(name, "PSSC").SystemConfigurationComp;
                    ConfigurationBlock board = new ConfigurationBlock(name + "Board");
                    ConfigurationBlock connector = new ConfigurationBlock(name + "Connector", BlockType.Port);
                    ((HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology)).Blocks.AddRange(new IBlock[] { board, connector });
                    ConfigurationPort input = new ConfigurationPort(board, "In1", true);
                    ConfigurationPort pin = new ConfigurationPort(connector, "Pin1", false);
                    sc.NewConfiguration();
                    sc.AddToConfiguration(board);
                    sc.AddToConfiguration(connector);
                    sc.CreateLink(pin, input);
                    sc.CreateArrangement("View_" + name).Add(board);
                }
                string file = Path.Combine(folder, "Bench.xml");
                project.Save(file);
                Assert.Contains("<Element Name=\"InnerPort\" id=\"RigBetaBoard/In1\"", File.ReadAllText(file));
                projects.Remove("Bench");

                ICoreProject reopened = projects.Open(file);
                Assert.Equal(new[] { "RigAlpha", "RigBeta" }, (string[])reopened.Applications.Names);
                foreach (string name in new[] { "RigAlpha", "RigBeta" })
                {
                    // each application reads its own node into the configuration of the type written
                    ISystemConfiguration sc = (ISystemConfiguration)reopened.Applications.Item(name).SystemConfigurationComp;
                    Assert.NotNull(sc.GetArrangementByName("View_" + name));
                    Assert.Null(sc.GetArrangementByName("View_" + (name == "RigAlpha" ? "RigBeta" : "RigAlpha")));
                }

                // a file naming an application twice gives the collection's duplicate-name error and adds no project
                string twice = Path.Combine(folder, "Twice.xml");
                File.WriteAllText(twice, File.ReadAllText(file).Replace("RigBeta", "RigAlpha"));
                Assert.Throws<ArgumentException>(() => projects.Open(twice));
                Assert.Equal(1, projects.Count);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
