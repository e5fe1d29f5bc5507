/*
 * Loads a board plugin by its assembly-qualified type name and checks it through its interfaces,
 * through dynamic calls and through reflection. The tests cover its pin naming on a screw
 * connector, its connector slot and pin lookups, the routing of digital pins, its required
 * versions, and how watchdog monitoring memory is read and packed. Each test gets a fresh instance
 * from Load.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;
using Xunit;

namespace Security.Tests
{
    /// <summary>DS1601 control board plugin, loaded as 075's PluginLoader loads it: by type and plugin assembly.</summary>
    public class Part036Tests
    {
        private static IVersionCompare Load()
        {
            // The string names both type and assembly, so the plugin is created without a
            // compile-time reference to its type.
            return AssemblyLoader.CreateObject<IVersionCompare>("torneTec.HostCoreServer.HWSystem.Plugin.DS1601Plugin, torneTec.Hcs.HWSystem.Plugin.DS1601");
        }

        [Fact]
        public void ControlBoardPinsConnectorsAndBackplane()
        {
            var board = (IBoardPlugin)Load();
            // Each pin is a separate Fake object, so pins.IndexOf in the callback maps every
            // described pin back to its index 0 to 77.
            var pins = Enumerable.Range(0, 78).Select(i => new Fake<IConnectorPin>().Obj).ToList();
            IConnector screw = new Fake<IConnector>().Set("ConnectorType", ConnectorType.ScreewStandard).Set("Pins", pins).Obj;
            var named = new Dictionary<int, object[]>();
            // The callback records name, description and pin type per index; pins the plugin
            // leaves undescribed stay out of the dictionary, which is why 16 entries are expected.
            board.SetPinDescriptions(new List<IConnector> { screw }, (pin, name, description, type) => named[pins.IndexOf(pin)] = new object[] { name, description, type }, null);

            Assert.Equal(16, named.Count);
            Assert.Equal(new object[] { "SPI_CK", "SPI: clock output", ConnectorPinType.CAN }, named[0]);
            Assert.Equal("Control", board.BoardType);
            // GetConnectorSlotNo and GetConnectorInfo are not reached through IBoardPlugin here,
            // so they are called through dynamic, and a missing member would fail only at run
            // time.
            Assert.Equal(1, (int)((dynamic)board).GetConnectorSlotNo(ConnectorType.ScreewStandard));
            Assert.Equal(4, (int)((dynamic)board).GetConnectorSlotNo(ConnectorType.RemoteControlShortPin));
            Assert.Equal(32, (int)((dynamic)board).GetConnectorInfo(1, 1, ConnectorType.ScreewStandard));
            Assert.Equal(78, (int)((dynamic)board).GetConnectorInfo(1, 10, ConnectorType.ScreewStandard));
            Assert.Equal(7, (int)((dynamic)board).GetConnectorInfo(2, 7, ConnectorType.RemoteControlShortPin));
            // For a first argument of 3 the expected answer is -1, the not-found value.
            Assert.Equal(-1, (int)((dynamic)board).GetConnectorInfo(3, 1, ConnectorType.ScreewStandard));
            // GetFixBackplanePin is invoked as a static method, hence the null target.
            Assert.Equal(12, (int)board.GetType().GetMethod("GetFixBackplanePin").Invoke(null, new object[] { 9, 2, 3 }));
            // The fifth ModulePosition argument is 2 here, and this position is expected to yield
            // the remote-control connector type.
            IConnector onSlot2 = new Fake<IConnector>().Set("ModulePosition", new ModulePosition(1, 1, 1, 1, 2, null, 1601, 1, 0, "Board")).Obj;
            Assert.Equal(ConnectorType.RemoteControlShortPin, board.GetConnectorType(onSlot2));
        }

        [Fact]
        public void DigitalPinsRouteToSlotSixteenOfTheFirstBoard()
        {
            IPinPosition pin = new Fake<IPinPosition>().Set("Type", PortType.DigitalIn).Set("System", 1u).Set("Rack", 3u).Set("Layer", 2u).Set("Board", 2u).Set("Slot", 1u).Set("PinNumber", 5u).Obj;
            IPinPosition connected = ((IRoutingPlugin)Load()).GetConnectedPins(pin).Single();
            // The expected result keeps system, rack and pin number (1, 3, 5) but replaces layer
            // and board with 1 and slot with 16.
            Assert.Equal(new uint[] { 1, 3, 1, 1, 16, 5 }, new[] { connected.System, connected.Rack, connected.Layer, connected.Board, connected.Slot, connected.PinNumber });
        }

        [Fact]
        public void RequiredVersionOfTheBoard()
        {
            // The required version string lists two key=value checks joined by '|'.
            Assert.Equal(@"Version\PICVer=1.3|Version\IoPlFwVer=1.3", Load().RequiredVersion);
        }

        [Fact]
        public void WatchdogMonitoringIsReadUnmaskedAndPackedToTwoBits()
        {
            var plugin = (IBoardPlugin)Load();
            var configuration = new ConsistentNode("ConfigData");
            var position = new ModulePosition(1, 1, 1, 1, 1, null, 1601, 0, 0, "Board");

            plugin.InitConfigElement(new Fake<IGeneralConfigBlock>().Set("ConfigData", configuration).Set("ModulePosition", position).Obj);

            RapidProMemoryBlock monitoring = Assert.Single(plugin.GetMeasurementDataMemory(null, "System Monitoring", position));
            Assert.Equal(16u, monitoring.Start);
            Assert.Null(plugin.GetMeasurementDataMemory(null, "Statistic", position));
            IWorkingNode working = (IWorkingNode)configuration.CreateWorking();
            monitoring.Content = new byte[] { 6 };
            // The whole byte 6 is expected to reach the Watchdog value unmasked, while
            // PackWatchdog below turns the same 6 into 2.
            plugin.ConvertMeasurementDataToWorkingData(new[] { monitoring }, working, "System Monitoring");
            Assert.Equal(6, working.GetValue(@"System Monitoring\Watchdog").Value);

            // Reflection passes arguments through an array, so the value written to the second,
            // by-reference parameter is read back from pack[1] after Invoke.
            object[] pack = { 6, (byte)0, null };
            plugin.GetType().GetMethod("PackWatchdog").Invoke(null, pack);
            Assert.Equal((byte)2, pack[1]);
        }
    }
}
