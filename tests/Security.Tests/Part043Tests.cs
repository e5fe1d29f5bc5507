using System;
using System.IO;
using System.Linq;
using torneTec.Hcs.CoreFrame;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfigurationComponents;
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

        [Fact]
        public void BdhApplicationReopensWithItsComponentsBlocksLinkAndWorkingView()
        {
            ICoreManagement core = new CoreManagement();
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            string folder = Path.Combine(Path.GetTempPath(), "Part043-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                ICoreProject project = projects.Create("Hil", folder);
                ISystemConfiguration sc = (ISystemConfiguration)project.Applications.Create("Rig", "BDH").SystemConfigurationComp;
                sc.NewConfiguration();
                IBlock device = (IBlock)sc.GetTopologyBuilder(ComponentType.DeviceTopology).CreateElement(new ElementClass(ComponentType.DeviceTopology, "Sensor").AddPort("Out", SignalDirection.Outport, "Analog", true), null, null);
                IBlock function = (IBlock)sc.GetTopologyBuilder(ComponentType.FunctionLibrary).CreateElement(new ElementClass(ComponentType.FunctionLibrary, "VoltageIn").AddPort("Signal", SignalDirection.Outport, "Analog", false), null, null);
                sc.CreateLink(device.InnerPorts.Cast<IPort>().Single(), function.OuterPorts.Cast<IPort>().Single());
                sc.CreateArrangement("View_Rig").Add(function);
                string file = Path.Combine(folder, "Hil.xml");
                project.Save(file);
                projects.Remove("Hil");

                // the components are created again by the application type written and read their blocks back, so the
                // configured ports, the link and the working view find them
                ISystemConfiguration reopened = (ISystemConfiguration)projects.Open(file).Applications.Item("Rig").SystemConfigurationComp;
                Assert.Equal("BDH", reopened.ApplicationType);
                Assert.Equal(new[] { "VoltageIn_1", "Sensor_1" }, reopened.GetAllBlocks().Select(b => b.Name));
                IPort signal = reopened.GetAllBlocks().First().OuterPorts.Cast<IPort>().Single();
                Assert.True(reopened.IsPartOfConfiguration(signal));
                ILink link = Assert.Single(signal.Links.Cast<ILink>());
                Assert.Equal("Out", link.InnerPort.Name);
                Assert.Equal(LinkState.Okay, link.State);
                Assert.Equal(new[] { signal }, reopened.GetArrangementByName("View_Rig").Ports);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
