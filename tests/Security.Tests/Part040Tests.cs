/*
 * Loads an SC board plugin by assembly-qualified type name and checks which backplane pins it
 * names for a single-unit position and for a rack position. It also checks the plugin's connector
 * slot and pin lookups, its required version, and its watchdog configuration and monitoring
 * memory. Describe builds a backplane connector for a given position and records the plugin's pin
 * descriptions by pin index. The watchdog test runs configuration values out to module memory and
 * back.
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
    /// <summary>DS1621 SC board plugin, loaded as 075's PluginLoader loads it: by type and plugin assembly.</summary>
    public class Part040Tests
    {
        private static IVersionCompare Load()
        {
            return AssemblyLoader.CreateObject<IVersionCompare>("torneTec.HostCoreServer.HWSystem.Plugin.DS1621Plugin, torneTec.Hcs.HWSystem.Plugin.DS1621");
        }

        /// <summary>
        /// A new plugin instance is loaded on each call, so the results for the two positions
        /// cannot share plugin state.
        /// </summary>
        private static Dictionary<int, object[]> Describe(ModulePosition position, List<IConnectorPin> pins)
        {
            // The connector carries the position, which lets the same pins be named differently
            // for a single unit and a rack.
            IConnector backplane = new Fake<IConnector>().Set("ConnectorType", ConnectorType.BackplanePin).Set("Pins", pins).Set("ModulePosition", position).Obj;
            var named = new Dictionary<int, object[]>();
            ((IBoardPlugin)Load()).SetPinDescriptions(new List<IConnector> { backplane }, (pin, name, description, type) => named[pins.IndexOf(pin)] = new object[] { name, description, type }, null);
            return named;
        }

        [Fact]
        public void SingleUnitAndRackPinsConnectorsAndBackplane()
        {
            var pins = Enumerable.Range(0, 104).Select(i => new Fake<IConnectorPin>().Obj).ToList();
            var singleUnit = Describe(new ModulePosition(1, 1, 1, 1, 1, null, 1621, 1, 0, "SC"), pins);
            // Only the third ModulePosition argument differs from the single-unit call (2 instead
            // of 1), yet the expected names differ completely.
            var rack = Describe(new ModulePosition(1, 1, 2, 1, 1, null, 1621, 1, 0, "SC"), pins);

            // For the single unit, 8 of the 104 pins are named, index 17 among them; for the rack,
            // only the last four, 100 to 103, are named.
            Assert.Equal(8, singleUnit.Count);
            Assert.Equal(new object[] { "KL15", "Remote control input", ConnectorPinType.SignalPin }, singleUnit[17]);
            Assert.Equal(new[] { 100, 101, 102, 103 }, rack.Keys.OrderBy(k => k).ToArray());

            var board = (IBoardPlugin)Load();
            Assert.Equal("SC", board.BoardType);
            Assert.Equal(1, (int)((dynamic)board).GetConnectorSlotNo(ConnectorType.BackplanePin));
            Assert.Equal(2, (int)((dynamic)board).GetConnectorSlotNo(ConnectorType.ObjectPin));
            Assert.Equal(35, (int)((dynamic)board).GetConnectorInfo(1, 1, ConnectorType.BackplanePin));
            Assert.Equal(7, (int)((dynamic)board).GetConnectorInfo(2, 7, ConnectorType.ObjectPin));
            // Pin 7 under a first argument of 1 has no object-pin entry, while pin 7 under 2 maps
            // to 7.
            Assert.Equal(-1, (int)((dynamic)board).GetConnectorInfo(1, 7, ConnectorType.ObjectPin));
            Assert.Equal(12, (int)board.GetType().GetMethod("GetFixBackplanePin").Invoke(null, new object[] { 9, 2, 3 }));
        }

        [Fact]
        public void RequiredVersionOfTheBoard()
        {
            Assert.Equal(@"Version\PICVer=1.3", Load().RequiredVersion);
        }

        [Fact]
        public void WatchdogConfigurationAndMonitoringOnASingleUnitOnly()
        {
            var plugin = (IBoardPlugin)Load();
            var single = new ConsistentNode("ConfigData");
            var rack = new ConsistentNode("ConfigData");
            var position = new ModulePosition(1, 1, 1, 1, 1, null, 1621, 0, 0, "Board");

            plugin.InitConfigElement(new Fake<IGeneralConfigBlock>().Set("ConfigData", single).Set("ModulePosition", position).Obj);
            // This second block uses a rack position, which is expected to get neither watchdog
            // entry.
            plugin.InitConfigElement(new Fake<IGeneralConfigBlock>().Set("ConfigData", rack).Set("ModulePosition", new ModulePosition(1, 1, 2, 1, 1, null, 1621, 1, 0, "Board")).Obj);

            Assert.False(rack.Contains(@"Configuration\Watchdog enable") || rack.Contains(@"System Monitoring\Watchdog trigger state"));
            // The single unit's node gets a migrate version of 1 and a watchdog enable value that
            // starts false.
            Assert.Equal(1, single.GetValue("ModuleMigrateVersion").Value);
            IConsistentValue enable = single.GetValue(@"Configuration\Watchdog enable");
            Assert.Equal(false, enable.Value);
            enable.Value = true;
            // With enable set to true, conversion gives exactly one memory block whose only byte
            // is 1.
            RapidProMemoryBlock written = Assert.Single(plugin.ConvertConfigParametersToModuleMem(single));
            Assert.Equal(new byte[] { 1 }, written.Content);

            RapidProMemoryBlock monitoring = Assert.Single(plugin.GetMeasurementDataMemory(null, "System Monitoring", position));
            Assert.Equal(16u, monitoring.Start);
            // Two blocks are expected for the configuration parameter memory, and the read-back
            // below passes the configuration and monitoring blocks together.
            Assert.Equal(2, plugin.GetConfigParameterMemory(new Fake<IGeneralConfigBlock>().Set("ConfigData", single).Obj).Length);
            monitoring.Content = new byte[] { 1 };
            written.Content = new byte[] { 0 };
            // Reading memory back overwrites the values: the zero configuration byte turns enable
            // back to false and the monitoring byte 1 sets the trigger state to true, as seen
            // through the enable reference held from before.
            plugin.ConvertModuleMemToConfigParameters(new[] { written, monitoring }, single);
            Assert.Equal(false, enable.Value);
            Assert.Equal(true, single.GetValue(@"System Monitoring\Watchdog trigger state").Value);
        }
    }
}
