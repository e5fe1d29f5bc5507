/*
 * Runs project save and reopen through the core's project manager. Projects are created in a
 * temporary folder, saved to XML, removed from the collection and opened again from the file. The
 * tests check that application names and types, configured module blocks, channels, links and
 * working views come back by id, that elements taken out before saving stay out, and that a wrong
 * path or a duplicate application name adds no project. Each test deletes its folder in finally,
 * and the test with a platform manager also disconnects it there.
 */
using System;
using System.IO;
using System.Linq;
using torneTec.Hcs.CoreFrame;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfigurationComponents;
using torneTec.HostCoreServer.TopologyEditing;
using Xunit;

namespace Security.Tests
{
    public class Part043Tests
    {
        [Fact]
        public void ProjectManagerOfTheCoreCreatesSavesReopensListsAndClosesProjects()
        {
            ICoreManagement core = new CoreManagement();
            // The project collection is reached through the core component registered as
            // "CoreProjectManagement".
            ICoreProjects projects = ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects;
            // A unique folder name per run keeps runs from sharing files.
            string folder = Path.Combine(Path.GetTempPath(), "Part043-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                ICoreProject project = projects.Create("P1", folder);
                project.Applications.Create("A", "PSSC");
                string file = Path.Combine(folder, "P1.xml");
                project.Save(file);
                // Removing the project before Open means the reopened project comes only from the
                // saved file, and the count of 0 shows the removal took effect.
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
                // The failed open leaves the count at 0.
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
            CorePlatformManager manager = new CorePlatformManager(true);
            string folder = Path.Combine(Path.GetTempPath(), "Part043-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // both applications take a channel of the device's DS1626 module block into their configuration, link its
                // digital port to its connector port and show the channel in a working view
                ITopology device = Part075Tests.StandInTopology(manager);
                ICoreProject project = projects.Create("Bench", folder);
                string[] names = { "RigAlpha", "RigBeta" };
                for (int i = 0; i < 2; i++)
                {
                    // Each pass creates a PSSC application and adds the same device topology to
                    // it.
                    ISystemConfiguration sc = (ISystemConfiguration)project.Applications.Create(names[i], "PSSC").SystemConfigurationComp;
                    ((ITopologyComponent)sc.GetComponent(ComponentType.HardwareTopology)).AddToTopology(device);
                    // Pass i uses channel i + 1, so the two applications configure different
                    // channels of the same module block.
                    IModuleChannel channel = ((IModuleBlock)sc.CreateBlock(device.SCModules.Single(m => m.DSNumber == 1626))).Channels[i + 1];
                    sc.NewConfiguration();
                    sc.AddToConfiguration(channel);
                    // The channel's digital module port is linked to its first connector port.
                    sc.CreateLink(channel.ModulePorts.Single(p => p.SignalPosition.PortType == PortType.Digital), channel.ConnectorPorts[0]);
                    sc.CreateArrangement("View_" + names[i]).Add(channel);

                    // the DS1635 and DS1662 put in by the component's builder and taken out, the DS1662 with a link at its
                    // connector port
                    ITopologyBuilder builder = sc.GetTopologyBuilder(ComponentType.HardwareTopology);
                    // Two more module blocks are created through the builder by element class
                    // name. The channel's analog port is linked to channel 2 of the second block
                    // before that block leaves the configuration, while the first block is deleted
                    // outright.
                    IModuleBlock[] taken = new[] { "DS1635", "DS1662" }.Select(ds => (IModuleBlock)builder.CreateElement(builder.GetCreatableElementClasses(null, null).Single(c => c.Name == ds), null, null)).ToArray();
                    sc.CreateLink(channel.ModulePorts.Single(p => p.SignalPosition.PortType == PortType.Analog), taken[1].Channels[2].ConnectorPorts[0]);
                    builder.DeleteElement((ITopologyElement)taken[0]);
                    sc.RemoveFromConfiguration(taken[1]);
                }
                string file = Path.Combine(folder, "Bench.xml");
                project.Save(file);
                // Removing the project before Open means the loop below checks only what was read
                // from the file.
                projects.Remove("Bench");

                // each application builds its own topology from the inventory written, so its module block, ports, link and
                // working view are found again by their ids
                ICoreProject reopened = projects.Open(file);
                // Application names come back in creation order.
                Assert.Equal(names, (string[])reopened.Applications.Names);
                for (int i = 0; i < 2; i++)
                {
                    ISystemConfiguration sc = (ISystemConfiguration)reopened.Applications.Item(names[i]).SystemConfigurationComp;
                    IModuleBlock module = Assert.IsAssignableFrom<IModuleBlock>(Assert.Single(sc.GetAllBlocks()));
                    // The reopened block has the same id as the device's existing block but
                    // belongs to a separate topology object, so the application built its own
                    // topology.
                    Assert.Equal(((IBlock)device.SCModules.Single(m => m.DSNumber == 1626).ExistingBlocks[0]).Id, ((IBlock)module).Id);
                    Assert.NotSame(device, module.FindSCModule().HWTopology);
                    IModuleChannel channel = module.Channels[i + 1];
                    // Only the channel configured for this application is used, so the other
                    // application's channel stays free here.
                    Assert.Equal(new[] { channel }, module.Channels.Where(c => c.IsUsed));
                    ILink link = Assert.Single(channel.ConnectorPorts[0].Links.Cast<ILink>());
                    Assert.Same(channel.ModulePorts.Single(p => p.SignalPosition.PortType == PortType.Digital), link.InnerPort);
                    Assert.Equal(channel.ModulePorts.Select(p => ((ICorePort)p).GetId()).OrderBy(id => id),
                        sc.GetArrangementByName("View_" + names[i]).Ports.Select(p => ((ICorePort)p).GetId()).OrderBy(id => id));
                    // Each working view is found only in its own application.
                    Assert.Null(sc.GetArrangementByName("View_" + names[1 - i]));

                    // the modules taken out are not back: their channels are free, no link is left at the analog port; they are
                    // put in again
                    HWSysSpec hardware = (HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology);
                    // Across all channels of the hardware component only this one is used, so
                    // neither block taken out came back with used channels, and the analog port
                    // keeps no link.
                    Assert.Equal(new object[] { channel }, hardware.AllChannels.Where(c => c.IsUsed));
                    Assert.Empty(channel.ModulePorts.Single(p => p.SignalPosition.PortType == PortType.Analog).Links);
                    ITopologyBuilder builder = hardware.TopologyBuilder;
                    // Creating the second block again through the builder is expected to put it
                    // back into the configuration.
                    IBlock ds1662 = (IBlock)builder.CreateElement(builder.GetCreatableElementClasses(null, null).Single(c => c.Name == "DS1662"), null, null);
                    Assert.True(sc.IsPartOfConfiguration(ds1662));
                }

                // a file naming an application twice gives the collection's duplicate-name error and adds no project
                string twice = Path.Combine(folder, "Twice.xml");
                // Renaming the second application to the first one's name in a copy of the file
                // gives a file with two applications of the same name.
                File.WriteAllText(twice, File.ReadAllText(file).Replace("RigBeta", "RigAlpha"));
                Assert.Throws<ArgumentException>(() => projects.Open(twice));
                // The count stays at 1, which is the project reopened earlier.
                Assert.Equal(1, projects.Count);
            }
            finally
            {
                // The platform manager is disconnected before the folder is deleted.
                manager.Disconnect();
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
                // The device topology block comes from an element class declared with a single
                // "Out" port, and the function library block below has a single "Signal" port.
                IBlock device = (IBlock)sc.GetTopologyBuilder(ComponentType.DeviceTopology).CreateElement(new ElementClass(ComponentType.DeviceTopology, "Sensor").AddPort("Out", SignalDirection.Outport, "Analog", true), null, null);
                IBlock function = (IBlock)sc.GetTopologyBuilder(ComponentType.FunctionLibrary).CreateElement(new ElementClass(ComponentType.FunctionLibrary, "VoltageIn").AddPort("Signal", SignalDirection.Outport, "Analog", false), null, null);
                // The sensor's inner port is linked to the function block's outer port.
                sc.CreateLink(device.InnerPorts.Cast<IPort>().Single(), function.OuterPorts.Cast<IPort>().Single());
                sc.CreateArrangement("View_Rig").Add(function);
                string file = Path.Combine(folder, "Hil.xml");
                project.Save(file);
                projects.Remove("Hil");

                // the components are created again by the application type written and read their blocks back, so the
                // configured ports, the link and the working view find them
                ISystemConfiguration reopened = (ISystemConfiguration)projects.Open(file).Applications.Item("Rig").SystemConfigurationComp;
                Assert.Equal("BDH", reopened.ApplicationType);
                // Blocks come back with VoltageIn_1 before Sensor_1, so First() below is the
                // function block.
                Assert.Equal(new[] { "VoltageIn_1", "Sensor_1" }, reopened.GetAllBlocks().Select(b => b.Name));
                IPort signal = reopened.GetAllBlocks().First().OuterPorts.Cast<IPort>().Single();
                Assert.True(reopened.IsPartOfConfiguration(signal));
                // The single link at the function block's port leads back to the sensor's "Out"
                // port and is expected in the Okay state.
                ILink link = Assert.Single(signal.Links.Cast<ILink>());
                Assert.Equal("Out", link.InnerPort.Name);
                Assert.Equal(LinkState.Okay, link.State);
                // The working view holds exactly that one port.
                Assert.Equal(new[] { signal }, reopened.GetArrangementByName("View_Rig").Ports);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
