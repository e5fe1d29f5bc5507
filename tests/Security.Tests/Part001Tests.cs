/*
 * Tests the DS1651 board plugin, which each test loads fresh through AssemblyLoader from its type
 * name and assembly name. The tests reach it through several interfaces: pin naming on a power
 * connector, connector and slot lookups, backplane routing of a power pin, the required firmware
 * version, and watchdog settings written to and read back from module memory. Members that no
 * shown interface declares are called through dynamic or reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;
using Xunit;

namespace Security.Tests
{
    /// <summary>DS1651 power board plugin, loaded as 075's PluginLoader loads it: by type and plugin assembly.</summary>
    public class Part001Tests
    {
        /// <summary>
        /// Returned as IVersionCompare; the other tests cast the result to IBoardPlugin or
        /// IRoutingPlugin, and that cast throws if the plugin lacks the interface.
        /// </summary>
        private static IVersionCompare Load()
        {
            return AssemblyLoader.CreateObject<IVersionCompare>("torneTec.HostCoreServer.HWSystem.Plugin.DS1651Plugin, torneTec.Hcs.HWSystem.Plugin.DS1651");
        }

        [Fact]
        public void PowerBoardPinsConnectorsAndBackplane()
        {
            var board = (IBoardPlugin)Load();
            // Sixty distinct fake pins; the callback below identifies each one by its index in
            // this list.
            var pins = Enumerable.Range(0, 60).Select(i => new Fake<IConnectorPin>().Obj).ToList();
            IConnector power = new Fake<IConnector>().Set("ConnectorType", ConnectorType.Power).Set("Pins", pins).Obj;
            var named = new Dictionary<int, object[]>();
            // Stores name, description and pin type under the pin's index, so a pin named twice
            // keeps only its last entry.
            board.SetPinDescriptions(new List<IConnector> { power }, (pin, name, description, type) => named[pins.IndexOf(pin)] = new object[] { name, description, type }, null);

            // Only ten of the sixty pins receive a description.
            Assert.Equal(10, named.Count);
            Assert.Equal(new object[] { "KL15", "Remote control input", ConnectorPinType.Input }, named[0]);
            Assert.Equal(new object[] { "USB_VBUS", "USB_VBUS", ConnectorPinType.Output }, named[50]);
            Assert.Equal("Power", board.BoardType);
            // GetConnectorInfo is called through dynamic because the IBoardPlugin shown here does
            // not declare it; it gives 8 for pin 1 and 12 for pin 9 of the power connector in slot
            // 1.
            Assert.Equal(8, (int)((dynamic)board).GetConnectorInfo(1, 1, ConnectorType.Power));
            Assert.Equal(12, (int)((dynamic)board).GetConnectorInfo(1, 9, ConnectorType.Power));
            Assert.Equal(25, (int)((dynamic)board).GetConnectorInfo(2, 26, ConnectorType.IndependentModuleSupply));
            // The independent module supply sits in slot 2 (see GetConnectorSlotNo below), so
            // asking for it in slot 1 gives -1.
            Assert.Equal(-1, (int)((dynamic)board).GetConnectorInfo(1, 26, ConnectorType.IndependentModuleSupply));
            Assert.Equal(1, (int)((dynamic)board).GetConnectorSlotNo(ConnectorType.Power));
            Assert.Equal(2, (int)((dynamic)board).GetConnectorSlotNo(ConnectorType.IndependentModuleSupply));
            // A static method, so it is invoked with a null target; 8*(2-1)+3 = 11 agrees with the
            // form given in the routing test's comment.
            Assert.Equal(11, (int)board.GetType().GetMethod("GetFixBackplanePin").Invoke(null, new object[] { 8, 2, 3 }));
        }

        [Fact]
        public void PowerPinRoutesThroughTheBackplaneToSlotNine()
        {
            var position = new ModulePosition(1, 2, 1, 4, 1, null, 1651, 1, 0, "Board");
            IHardwareObject parent = new Fake<IHardwareObject>().Set("ModulePosition", position).Obj;
            // A power pin, number 1, in slot 2, on the board at the position above.
            IPinPosition pin = new Fake<IPinPosition>().Set("Parent", parent).Set("Type", PortType.Power).Set("Slot", 2u).Set("PinNumber", 1u).Obj;

            // Single also checks that exactly one pin is connected.
            IPinPosition connected = ((IRoutingPlugin)Load()).GetConnectedPins(pin).Single();

            // backplane pin 8*(2-1)+1 = 9 is board slot 12
            Assert.Equal(new uint[] { 1, 2, 1, 4, 9, 12 }, new[] { connected.System, connected.Rack, connected.Layer, connected.Board, connected.Slot, connected.PinNumber });
        }

        [Fact]
        public void RequiredVersionOfTheBoard()
        {
            IVersionCompare plugin = Load();
            // The verbatim string keeps the backslash between "Version" and the key.
            Assert.Equal(@"Version\PICVer=1.3", plugin.RequiredVersion);
        }

        [Fact]
        public void WatchdogConfigurationAndMonitoringOnASingleUnitOnly()
        {
            var plugin = (IBoardPlugin)Load();
            var single = new ConsistentNode("ConfigData");
            var rack = new ConsistentNode("ConfigData");
            // Layer 1 with variant 0; the second block below is on layer 2 with variant 1.
            var position = new ModulePosition(1, 1, 1, 1, 1, null, 1651, 0, 0, "Board");

            plugin.InitConfigElement(new Fake<IGeneralConfigBlock>().Set("ConfigData", single).Set("ModulePosition", position).Obj);
            plugin.InitConfigElement(new Fake<IGeneralConfigBlock>().Set("ConfigData", rack).Set("ModulePosition", new ModulePosition(1, 1, 2, 1, 1, null, 1651, 1, 0, "Board")).Obj);

            // The layer-2 block gets neither watchdog entry.
            Assert.False(rack.Contains(@"Configuration\Watchdog enable") || rack.Contains(@"System Monitoring\Watchdog trigger state"));
            Assert.Equal(1, single.GetValue("ModuleMigrateVersion").Value);
            IConsistentValue enable = single.GetValue(@"Configuration\Watchdog enable");
            Assert.Equal(false, enable.Value);
            // Switching the setting on before the conversion means the single block written must
            // carry byte 1.
            enable.Value = true;
            RapidProMemoryBlock written = Assert.Single(plugin.ConvertConfigParametersToModuleMem(single));
            Assert.Equal(new byte[] { 1 }, written.Content);

            // Watchdog monitoring is one block starting at address 16.
            RapidProMemoryBlock monitoring = Assert.Single(plugin.GetMeasurementDataMemory(null, "System Monitoring", position));
            Assert.Equal(16u, monitoring.Start);
            Assert.Equal(2, plugin.GetConfigParameterMemory(new Fake<IGeneralConfigBlock>().Set("ConfigData", single).Obj).Length);
            // The memory is set against the current values (trigger state 1, enable 0) so that the
            // read-back visibly changes both parameters.
            monitoring.Content = new byte[] { 1 };
            written.Content = new byte[] { 0 };
            plugin.ConvertModuleMemToConfigParameters(new[] { written, monitoring }, single);
            Assert.Equal(false, enable.Value);
            Assert.Equal(true, single.GetValue(@"System Monitoring\Watchdog trigger state").Value);
        }
    }
}
