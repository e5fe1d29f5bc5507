/*
 * Loads a connector plugin by assembly-qualified type name and checks the pin list it creates and
 * its version table. CreateConnectorPins first reports how many pins to reserve, then calls the
 * pin callback for each pin, and the test records every call.
 */
using System.Collections.Generic;
using System.Reflection;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>DS1693 connector plugin, loaded as 075's PluginLoader loads it: by type and plugin assembly.</summary>
    public class Part051Tests
    {
        private static IVersionCompare Load()
        {
            return AssemblyLoader.CreateObject<IVersionCompare>("torneTec.HostCoreServer.HWSystem.Plugin.DS1693Plugin, torneTec.Hcs.HWSystem.Plugin.DS1693");
        }

        [Fact]
        public void ConnectorPinsOfBothPanelConnectors()
        {
            var connector = (IConnectorPlugin)Load();
            uint reserved = 0;
            var pins = new List<object[]>();
            // The first callback receives the reserved size. The second records name, signal,
            // description, pin type and number, and returns null because no pin object is needed.
            connector.CreateConnectorPins(size => reserved = size, (name, signal, description, type, no) =>
            {
                pins.Add(new object[] { name, signal, description, type, no });
                return null;
            });

            // Pins are numbered from 0, 100 in all, and the second connector's pins start at 50.
            Assert.Equal(100u, reserved);
            Assert.Equal(100, pins.Count);
            Assert.Equal(new object[] { "R1, 001", "DIG", "Digital", ConnectorPinType.ActiveFixed, 0u }, pins[0]);
            Assert.Equal(new object[] { "R1, 041", "SYS", "System", ConnectorPinType.PANIOPPin, 40u }, pins[40]);
            Assert.Equal(new object[] { "R2, 001", "ANA", "Analog", ConnectorPinType.ActiveFixed, 50u }, pins[50]);
            Assert.Equal(new object[] { "R2, 050", "SYS", "System", ConnectorPinType.PANIOPPin, 99u }, pins[99]);
        }

        [Fact]
        public void RequiredVersionIsEmptyAndAnUnknownIdGivesEmpty()
        {
            IVersionCompare plugin = Load();
            // The version table type is fetched from the plugin's own assembly, and its static
            // GetVersionInfo is invoked by reflection.
            MethodInfo get = plugin.GetType().Assembly.GetType("torneTec.HostCoreServer.HWSystem.Plugin.RequiredVersionTable").GetMethod("GetVersionInfo");
            Assert.Equal("", plugin.RequiredVersion);
            Assert.Equal(@"Version\BfWVer=1.2|Version\IoPLVer=1.2", get.Invoke(null, new object[] { "DS1603" }));
            // An unknown id gives an empty string, not null or an exception.
            Assert.Equal("", get.Invoke(null, new object[] { "DS9999" }));
        }
    }
}
