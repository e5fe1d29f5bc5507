/*
 * Loads the DS1671 connector plugin by assembly-qualified type name. It checks the pin list
 * produced through CreateConnectorPins callbacks and the required-version lookups, both the
 * plugin's own and the static table's.
 */
using System.Collections.Generic;
using System.Reflection;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>DS1671 connector plugin, loaded as 075's PluginLoader loads it: by type and plugin assembly.</summary>
    public class Part080Tests
    {
        private static IVersionCompare Load()
        {
            return AssemblyLoader.CreateObject<IVersionCompare>("torneTec.HostCoreServer.HWSystem.Plugin.DS1671Plugin, torneTec.Hcs.HWSystem.Plugin.DS1671");
        }

        [Fact]
        public void ConnectorPinsWithRenamedLastPinsOfTheFirstPart()
        {
            var connector = (IConnectorPlugin)Load();
            var reserved = new List<uint>();
            var pins = new List<object[]>();
            // The first callback receives the reserved pin count. The second is called once per
            // pin and returns null, since the test only records the arguments.
            connector.CreateConnectorPins(reserved.Add, (name, signal, description, type, no) =>
            {
                pins.Add(new object[] { name, signal, description, type, no });
                return null;
            });

            // One reservation of 93 is made, and exactly 93 pins follow.
            Assert.Equal(new[] { 93u }, reserved);
            Assert.Equal(93, pins.Count);
            // Pins on part F1 are named with three-digit numbers. Indexes 41 and 42 become A1 and
            // A2, then part F2 restarts at 001 from index 43, so F2, 050 lands at 43 + 49 = 92.
            Assert.Equal(new object[] { "F1, 001", "IO0", "IO0", ConnectorPinType.Connector, 0u }, pins[0]);
            Assert.Equal(new object[] { "F1, 041", "S1_IO9", "S1_IO9", ConnectorPinType.Connector, 40u }, pins[40]);
            Assert.Equal(new object[] { "A1", "IO41", "IO41", ConnectorPinType.Connector, 41u }, pins[41]);
            Assert.Equal(new object[] { "A2", "IO42", "IO42", ConnectorPinType.Connector, 42u }, pins[42]);
            Assert.Equal(new object[] { "F2, 001", "IO43", "IO43", ConnectorPinType.Connector, 43u }, pins[43]);
            Assert.Equal(new object[] { "F2, 050", "S6_IO7", "S6_IO7", ConnectorPinType.Connector, 92u }, pins[92]);
        }

        [Fact]
        public void RequiredVersionIsEmptyAndAnUnknownIdGivesEmpty()
        {
            IVersionCompare plugin = Load();
            MethodInfo get = plugin.GetType().Assembly.GetType("torneTec.HostCoreServer.HWSystem.Plugin.RequiredVersionTable").GetMethod("GetVersionInfo");
            // The plugin itself requires nothing, while the table still holds an entry for DS1661.
            Assert.Equal("", plugin.RequiredVersion);
            Assert.Equal(@"Version\SWVer=1.5|Info\VariantVer=1", get.Invoke(null, new object[] { "DS1661" }));
            Assert.Equal("", get.Invoke(null, new object[] { "DS9999" }));
        }
    }
}
