/*
 * Checks module plugins against a running platform manager. The plugin loader is asked for the
 * task objects of a module position. The topology that the manager builds for its device runs
 * named task lists, which write node values into device memory and read them back. Most tests
 * share StandInTopology, which blocks until the manager's first device handle carries a topology,
 * and each test ends with Disconnect. Values written through one manager are seen when a later
 * manager starts up, and the range test relies on this.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.HWSystem.DataStorage;
using torneTec.HostCoreServer.HWSystem.Frame.Builder;
using ITopology = torneTec.HostCoreServer.HWSystem.ITopology;
using IHardwareObject = torneTec.HostCoreServer.HWSystem.IHardwareObject;
using Xunit;

namespace Security.Tests
{
    public class Part075Tests
    {
        /// <summary>
        /// Builds a module position in which only the DS number varies, so a test can query the
        /// loader for a given plugin without a device.
        /// </summary>
        private static RapidProPosition Module(uint dsNumber)
        {
            return new RapidProPosition(1, 1, 1, 1, 2, new uint[] { 0x1000 }, dsNumber, 0, 0, "SC");
        }

        [Fact]
        public void PluginOfAModuleIsLoadedByItsDSNumberAndAMissingOneIsReportedNotInstalled()
        {
            IPluginLoader loader = new PluginLoader();

            // DS number 1626 has an installed plugin, so its task list holds the plugin's
            // configuration and version tasks besides the module init role.
            Assert.True(loader.IsPluginInstalled(Module(1626)));
            var tasks = loader.GetPlugin(Module(1626)).Select(t => t.GetType().Name).ToList();
            Assert.Contains("HWModuleInitRole", tasks);
            Assert.Contains("ReadConfigurationTask", tasks);
            Assert.Contains("VersionCompareTask", tasks);

            // No plugin DS1511 exists: reported as not installed; no plugin, configuration or version tasks.
            Assert.False(loader.IsPluginInstalled(Module(1511)));
            // The fallback list is compared in full and in order, so adding or reordering one of
            // its tasks breaks this assertion.
            Assert.Equal(new[] { "HWModuleInitRole", "Initialization", "TranslatorDomainTask", "ConfigurationTranslatorDomainTask", "DianoseTask" },
                         loader.GetPlugin(Module(1511)).Select(t => t.GetType().Name).ToArray());
        }

        /// <summary>The topology the platform manager built of the stand-in device; its "Init" tasks have run.</summary>
        internal static Topology StandInTopology(CorePlatformManager manager)
        {
            // Polls every 50 ms, for at most 10 seconds, until the device list has a first entry
            // whose Device is set.
            Stopwatch watch = Stopwatch.StartNew();
            while ((manager.DeviceList.Count == 0 || manager.DeviceList.First().Device == null) && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(50);
            }

            // Tests that call RunTasks need the concrete Topology returned here; others use it
            // through ITopology.
            return (Topology)manager.DeviceList.First().Device;
        }

        [Fact]
        public void TheLoaderGivesThePluginTasksOfAModuleOfTheDeviceAsThePlatformManagerFoundIt()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            ITopology topology = StandInTopology(manager);
            // The first element of kind "SC" is the module whose position is then given to the
            // loader; its DS number is 1626.
            IHardwareObject module = topology.GetElements("SC").First();
            RapidProPosition position = (RapidProPosition)module.ModulePosition;
            IPluginLoader loader = new PluginLoader();

            Assert.Equal(1626u, position.DSNumber);
            Assert.True(loader.IsPluginInstalled(position));
            var tasks = loader.GetPlugin(position).Select(t => t.GetType().Name).ToList();
            Assert.Contains("ReadConfigurationTask", tasks);
            Assert.Contains("VersionCompareTask", tasks);
            manager.Disconnect();
        }
    

        [Fact]
        public void MountingAndConfigurationOfTheStandInModuleAreWrittenToItsMemoryAndReadBackThroughTheTaskLists()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            Topology topology = StandInTopology(manager);
            HWModule module = (HWModule)topology.GetElements("SC").First();

            // Reading first fills the mounting node from device memory, so the values set next
            // change nodes that already hold device data.
            topology.RunTasks("Read.Mounting");
            IConsistentNode mounting = module.Properties.GetNode("Mounting Parameters");
            mounting.GetValue("UMIN").Value = 2.0;
            mounting.GetValue("UMAX").Value = 9.0;
            // RunTasks returns a count, which the test pins at 6 for the mounting write.
            Assert.Equal(6, topology.RunTasks("Write.Mounting"));
            // UMIN is overwritten locally before the read, so the 2.0 expected below must come
            // from device memory, not from the node.
            mounting.GetValue("UMIN").Value = 0.0;
            topology.RunTasks("Read.Mounting");
            Assert.Equal(2.0, System.Convert.ToDouble(module.Properties.GetValue("Mounting Parameters\\UMIN").Value));
            Assert.Equal(9.0, System.Convert.ToDouble(module.Properties.GetValue("Mounting Parameters\\UMAX").Value));

            // The configuration init list runs before the voltage and input values are looked up
            // in the configuration data.
            topology.RunTasks("Init.Configuration");
            IConsistentValue voltage = ((IDataModelNode)module.ConfigElement.ConfigData).ConsistentNode.GetValue("Channel 3\\Configuration\\Output Voltage");
            // DS1631's "Output Voltage Range", renamed "Input Voltage" by its first init, is attached once
            IConsistentValue input = ((IDataModelNode)topology.GetElements("SC").Cast<HWModule>().Single(m => m.DSNumber == 1631).ConfigElement.ConfigData).ConsistentNode.GetValue("Configuration\\Input Voltage");
            voltage.Value = 4.0;
            input.Value = "unipolar";
            // The configuration write returns 9, the same count the IO board test expects.
            Assert.Equal(9, topology.RunTasks("Write.Configuration"));
            // Both values are changed locally after the write, so the reads below must bring the
            // written values back.
            voltage.Value = 2.0;
            input.Value = "bipolar";
            topology.RunTasks("Read.Configuration");
            Assert.Equal(4.0, System.Convert.ToDouble(voltage.Value));
            // the DS1631 shares the DS1626's layer: the device takes its block once the routing that the first write started ends
            Stopwatch watch = Stopwatch.StartNew();
            // Rereads every 250 ms, for at most 10 seconds, while the input still differs from the
            // written value; the output voltage is checked without such a wait.
            while ((string)input.Value != "unipolar" && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(250);
                topology.RunTasks("Read.Configuration");
            }

            // Once the loop ends, the value must be the written one, so a timeout shows up as this
            // failure.
            Assert.Equal("unipolar", input.Value);
            manager.Disconnect();
        }

        [Fact]
        public void TheOutputVoltageTakesItsRangeFromTheMountingReadAtStartUpAndRefusesAValueOutsideIt()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            IConsistentNode mounting = (StandInTopology(manager).GetElements("SC").Cast<HWModule>().First(m => m.DSNumber == 1626)).Properties.GetNode("Mounting Parameters");
            // The range 2.5 to 7.5 is written to device memory and the manager is then
            // disconnected, so only the second manager's startup can bring these values into the
            // configuration.
            mounting.GetValue("UMIN").Value = 2.5;
            mounting.GetValue("UMAX").Value = 7.5;
            StandInTopology(manager).RunTasks("Write.Mounting");
            manager.Disconnect();

            // started again, the device's topology reads the mounting before its configuration is initialised
            manager = new CorePlatformManager(true);
            HWModule module = StandInTopology(manager).GetElements("SC").Cast<HWModule>().First(m => m.DSNumber == 1626);
            IConsistentNode channel = ((IDataModelNode)module.ConfigElement.ConfigData).ConsistentNode.GetNode("Channel 3");
            // "Channel 3" in the configuration path is entry 2 of the zero-based Channels list,
            // and both lead to the same node object.
            Assert.Same(channel, ((IDataModelNode)((torneTec.HostCoreServer.HWSystem.Frame.IModuleConfiguration)module.ConfigElement).Channels[2].ConfigData).ConsistentNode);
            // The output voltage range is a MinMaxRange<double> whose limits are the mounting
            // values written above, 2.5 and 7.5.
            var range = Assert.IsType<MinMaxRange<double>>(channel.GetValue("Configuration\\Output Voltage").Range);
            Assert.Equal(new[] { 2.5, 7.5 }, new[] { range.MinValue, range.MaxValue });
            // The working copy takes the new value first; Commit answers false because 12.0 lies
            // above the maximum of 7.5.
            IWorkingValue voltage = (IWorkingValue)channel.GetValue("Configuration\\Output Voltage").CreateWorking();
            voltage.Value = 12.0;
            Assert.False(voltage.Commit());
            manager.Disconnect();
        }

        [Fact]
        public void TheIOBoardsConfigurationElementIsSetUpByItsPluginAndWrittenAndReadWithTheModules()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            Topology topology = StandInTopology(manager);
            // The IO board is found by its name among the elements of kind "Board".
            Board io = (Board)topology.GetElements("Board").Single(b => b.Name == "IOBoard");
            IConsistentNode configuration = ((IDataModelNode)io.ConfigElement.ConfigData).ConsistentNode;

            // DS1621's InitBoardTask ran: its migrate version stands, and on a rack board it keeps no watchdog
            Assert.Equal(1, configuration.GetValue("ModuleMigrateVersion").Value);
            Assert.True(configuration.Contains("System Monitoring"));
            Assert.False(configuration.Contains("Configuration\\Watchdog enable"));
            // The write and the read list both give 9 on this topology.
            Assert.Equal(9, topology.RunTasks("Write.Configuration"));
            Assert.Equal(9, topology.RunTasks("Read.Configuration"));
            manager.Disconnect();
        }

        [Fact]
        public void MonitoringEnablesTheAnalogChannelsReadsTemperatureAndChannelMonitorsAndDisablesThemAgain()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            Topology topology = StandInTopology(manager);
            IDeviceHandle device = manager.DeviceList.First();
            HWModule module = topology.GetElements("SC").Cast<HWModule>().First(m => m.DSNumber == 1626);
            IConsistentNode configuration = ((IDataModelNode)module.ConfigElement.ConfigData).ConsistentNode;
            // Reads 32 bytes at offset 0 and takes the 16-bit value at byte 6 as a base offset;
            // the next two writes place test values at that base plus 16 and plus 8.
            uint specific = System.BitConverter.ToUInt16(device.ReadModHWC(1, 1, 2, 1, 3, 0, 32), 6);
            device.WriteModHWC(1, 1, 2, 1, 3, specific + 16, new byte[] { 41 });
            device.WriteModHWC(1, 1, 2, 1, 3, specific + 8, new byte[] { 10, 33, 0, 0 });

            // Activation sets the byte at 0x1A2 to 0x0F, and the deactivation list below clears it
            // to 0.
            topology.RunTasks("Monitoring.Activation.Analog");
            Assert.Equal(0x0F, device.ReadModHWC(1, 1, 2, 1, 0, 0x1A2, 1)[0]);
            topology.RunTasks("Monitoring.Execution.System Monitoring");
            topology.RunTasks("Monitoring.Execution.Signal Monitoring");
            // The test expects the byte 41 written at base plus 16 to come back as temperature
            // 41.0, and the four bytes at base plus 8 as the channel 2 output voltage monitor
            // value 3.3.
            Assert.Equal(41.0, configuration.GetValue("System Monitoring\\Actual Temperature").Value);
            Assert.Equal(3.3, configuration.GetValue("Channel 2\\Signal Monitoring\\Output Voltage Monitor").Value);
            topology.RunTasks("Monitoring.Deactivation.Analog");
            Assert.Equal(0, device.ReadModHWC(1, 1, 2, 1, 0, 0x1A2, 1)[0]);
            manager.Disconnect();
        }

        [Fact]
        public void ThePluginVersionStandsInTheVersionNodeOfTheModule()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            HWModule module = StandInTopology(manager).GetElements("SC").Cast<HWModule>().First(m => m.DSNumber == 1626);

            // The Version node must hold a PluginVersion value.
            Assert.NotNull(module.Properties.GetNode("Version").GetValue("PluginVersion"));
            // No top-level property element may have a backslash in its name, the separator used
            // in paths such as Mounting Parameters\UMIN.
            Assert.DoesNotContain(module.Properties, e => e.Name.Contains("\\"));
            manager.Disconnect();
        }

        [Fact]
        public void TheInitTasksCompareFirmwareReadBoardNamesAndGiveTheConnectorItsPins()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            Topology topology = StandInTopology(manager);
            IDeviceHandle device = manager.DeviceList.First();

            // the stand-in's modules carry firmware 1.4, which the DS1626 plugin requires
            Assert.False(topology.GetElements("SC").First().UpdateRequired);
            // The backplane connector has 104 pins; the last test reads the four pins from index
            // 100 onwards as its USB pins.
            Assert.Equal(104, ((ConnectorObject)topology.GetElements("CON").Single(c => c.DSNumber == 1672)).Pins.Count);
            // The written string ends with a zero byte, and the name read back is "CPU board"
            // without it.
            device.WriteModHWC(1, 1, 1, 1, 0, 0x1000, System.Text.Encoding.UTF8.GetBytes("CPU board\0"));
            // The name init list returns 6 and fills the processor board's General\Name value from
            // that memory.
            Assert.Equal(6, topology.RunTasks("Init.Name"));
            Board board = (Board)topology.GetElements("Board").Single(b => b.Name == "ProcessorBoard");
            Assert.Equal("CPU board", board.Data.GetValue("General\\Name").Value);
            manager.Disconnect();
        }
    

        [Fact]
        public void TheIOBoardsRoutingTaskJoinsTheModulesDigitalPinsToTheProcessorSignalsOfItsRoutingTable()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            Topology topology = StandInTopology(manager);
            // the last processor of the topology, the DS1602, whose signals are digital like the DS1603's
            IONode processor = (IONode)topology.GetElements("MC").Last();
            Board io = (Board)topology.GetElements("Board").Single(b => b.Name == "IOBoard");
            HWModule sc = (HWModule)topology.GetElements("SC").First();

            // the DS1626's digital pins 1..4 sit in board slot 2: row 1 of the IO board's digital table
            var routed = processor.Components.SelectMany(c => c.Channels).SelectMany(c => c.Signals).Where(s => s.RoutedSignals.Any(r => ((Signal)r).Owner == sc)).ToList();
            Assert.Equal(1602u, processor.DSNumber);
            // The slot pin numbers of those signals equal the first four entries of row 1 of the
            // IO board's digital routing table, in order.
            Assert.Equal(io.DigitalRouting[1].Take(4), routed.Select(s => s.SignalPosition.SlotPinNumber));
            Assert.All(routed, s => Assert.Equal("Digital", s.SignalPosition.PortType));
            manager.Disconnect();
        }

        [Fact]
        public void EachBoardsRoutingPluginJoinsTheModulesIOPinsToThePinsOfItsConnectorThatNameTheirSlotAndPin()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            Topology topology = StandInTopology(manager);

            // the modules in slot 2 of the IO, control and power boards: their IO pins, as many as their channel
            // maps name channels (the DS1626: 4 of 9 entries), each carried by the connector pin S2_IO<pin> of their board
            var modules = topology.GetElements(null).OfType<HWModule>().Where(m => m.ModulePosition.Slot == 2).ToList();
            Assert.Equal(new uint[] { 1626, 1615, 1662 }, modules.Select(m => m.DSNumber));
            // Only signals of port type Connector are counted: 4, 2 and 6 for the three modules.
            Assert.Equal(new[] { 4, 2, 6 }, modules.Select(m => m.Signals.Count(s => ((Signal)s).SignalPosition.PortType == "Connector")));
            foreach (HWModule module in modules)
            {
                foreach (Signal io in module.Signals.Cast<Signal>().Where(s => s.SignalPosition.PortType == "Connector"))
                {
                    // Each module IO signal has exactly one routed signal, a connector pin named
                    // from the slot prefix and the signal's slot pin number, e.g. S2_IO3 for pin
                    // 3.
                    Signal pin = (Signal)Assert.Single(io.RoutedSignals);
                    Assert.Equal("S2_IO" + io.SignalPosition.SlotPinNumber, pin.SignalName);
                    // The pin's owner has the same parent as the module, so the pin sits on the
                    // module's own board.
                    Assert.Same(module.Parent, ((IHardwareObject)pin.Owner).Parent);
                    // The routing is joined in both directions: the pin's only routed signal is
                    // the module signal itself.
                    Assert.Same(io, Assert.Single(pin.RoutedSignals));
                }
            }

            // each board's plugin typed its connector, and the IO board's names the USB pins of its backplane connector;
            // the processor board has no plugin: its connector keeps the type of its name
            Assert.Equal(new[] { ConnectorType.MC, ConnectorType.BackplanePin, ConnectorType.ScreewStandard, ConnectorType.Power },
                topology.GetElements("CON").Select(c => ((ConnectorObject)c).ConnectorType).ToArray());
            ConnectorObject backplane = (ConnectorObject)topology.GetElements("CON").Single(c => c.DSNumber == 1672);
            // The pins from index 100 onwards are the four USB pins, which matches the 104 pins
            // counted in the init test.
            Assert.Equal(new[] { "USB_VBUS", "USB_D+", "USB_D-", "USB_GND" }, backplane.Pins.Skip(100).Select(p => p.SignalName));
            manager.Disconnect();
        }
    }
}
