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
        private static RapidProPosition Module(uint dsNumber)
        {
            return new RapidProPosition(1, 1, 1, 1, 2, new uint[] { 0x1000 }, dsNumber, 0, 0, "SC");
        }

        [Fact]
        public void PluginOfAModuleIsLoadedByItsDSNumberAndAMissingOneIsReportedNotInstalled()
        {
            IPluginLoader loader = new PluginLoader();

            Assert.True(loader.IsPluginInstalled(Module(1626)));
            var tasks = loader.GetPlugin(Module(1626)).Select(t => t.GetType().Name).ToList();
            Assert.Contains("HWModuleInitRole", tasks);
            Assert.Contains("ReadConfigurationTask", tasks);
            Assert.Contains("VersionCompareTask", tasks);

            // No plugin DS1511 exists: reported as not installed; no plugin, configuration or version tasks.
            Assert.False(loader.IsPluginInstalled(Module(1511)));
            Assert.Equal(new[] { "HWModuleInitRole", "Initialization", "TranslatorDomainTask", "ConfigurationTranslatorDomainTask", "DianoseTask" },
                         loader.GetPlugin(Module(1511)).Select(t => t.GetType().Name).ToArray());
        }

        /// <summary>The topology the platform manager built of the stand-in device; its "Init" tasks have run.</summary>
        internal static Topology StandInTopology(CorePlatformManager manager)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while ((manager.DeviceList.Count == 0 || manager.DeviceList.First().Device == null) && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(50);
            }

            return (Topology)manager.DeviceList.First().Device;
        }

        [Fact]
        public void TheLoaderGivesThePluginTasksOfAModuleOfTheDeviceAsThePlatformManagerFoundIt()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            ITopology topology = StandInTopology(manager);
            IHardwareObject module = Assert.Single(topology.GetElements("SC"));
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
            HWModule module = (HWModule)topology.GetElements("SC").Single();

            topology.RunTasks("Read.Mounting");
            IConsistentNode mounting = module.Properties.GetNode("Mounting Parameters");
            mounting.GetValue("UMIN").Value = 2.0;
            mounting.GetValue("UMAX").Value = 9.0;
            Assert.Equal(1, topology.RunTasks("Write.Mounting"));
            mounting.GetValue("UMIN").Value = 0.0;
            topology.RunTasks("Read.Mounting");
            Assert.Equal(2.0, System.Convert.ToDouble(module.Properties.GetValue("Mounting Parameters\\UMIN").Value));
            Assert.Equal(9.0, System.Convert.ToDouble(module.Properties.GetValue("Mounting Parameters\\UMAX").Value));

            IConsistentValue voltage = ((IDataModelNode)module.ConfigElement.ConfigData).ConsistentNode.GetValue("Channel 3\\Configuration\\Output Voltage");
            voltage.Value = 4.0;
            Assert.Equal(1, topology.RunTasks("Write.Configuration"));
            voltage.Value = 0.0;
            topology.RunTasks("Read.Configuration");
            Assert.Equal(4.0, System.Convert.ToDouble(voltage.Value));
            manager.Disconnect();
        }

        [Fact]
        public void TheInitTasksCompareFirmwareReadBoardNamesAndGiveTheConnectorItsPins()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            Topology topology = StandInTopology(manager);
            IDeviceHandle device = manager.DeviceList.First();

            // the stand-in's modules carry firmware 1.4, which the DS1626 plugin requires
            Assert.False(topology.GetElements("SC").Single().UpdateRequired);
            Assert.Equal(104, ((ConnectorObject)topology.GetElements("CON").Single()).Pins.Count);
            device.WriteModHWC(1, 1, 1, 1, 0, 0x1000, System.Text.Encoding.UTF8.GetBytes("CPU board\0"));
            Assert.Equal(4, topology.RunTasks("Init.Name"));
            Board board = (Board)topology.GetElements("Board").Single(b => b.Name == "ProcessorBoard");
            Assert.Equal("CPU board", board.Data.GetValue("General\\Name").Value);
            manager.Disconnect();
        }
    

        [Fact]
        public void TheIOBoardsRoutingTaskJoinsTheModulesDigitalPinsToTheProcessorSignalsOfItsRoutingTable()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            Topology topology = StandInTopology(manager);
            IONode processor = (IONode)topology.GetElements("MC").Single();
            Board io = (Board)topology.GetElements("Board").Single(b => b.Name == "IOBoard");

            // the SC module's digital pins 1..4 sit in board slot 2: row 1 of the IO board's digital table
            var routed = processor.Components.SelectMany(c => c.Channels).SelectMany(c => c.Signals).Where(s => s.RoutedSignals.Count > 0).ToList();
            Assert.Equal(io.DigitalRouting[1].Take(4), routed.Select(s => s.SignalPosition.SlotPinNumber));
            Assert.All(routed, s => Assert.Equal("SC", ((Signal)Assert.Single(s.RoutedSignals)).Pin.SlotType));
            manager.Disconnect();
        }
    }
}
