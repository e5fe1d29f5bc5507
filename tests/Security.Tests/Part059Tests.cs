/*
 * Loads the connector plugin from the test assembly's folder and checks what it reports. Load asks
 * AssemblyLoader for every IVersionCompare object in files that match the plugin file name built
 * for "1673". It requires exactly one such object and no load problems. One test collects the pins
 * the plugin creates through two callbacks. The other reads the plugin's required version and
 * calls its static GetVersionInfo lookup by reflection.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>DS1673 connector plugin, found by the plugin file name pattern of 041.</summary>
    public class Part059Tests
    {
        private static IVersionCompare Load()
        {
            IDictionary<string, System.Exception> problems;
            IList<IVersionCompare> plugins = AssemblyLoader.CreateObjectsWithErrorMessage<IVersionCompare>(
                Path.GetDirectoryName(typeof(Part059Tests).Assembly.Location), HWSystemClassStrings.BuildPluginFileName("1673"), out problems);
            // Any assembly that fails to load is reported in problems, so an empty map means that
            // none failed.
            Assert.Empty(problems);
            return Assert.Single(plugins);
        }

        [Fact]
        public void ConnectorPinsOfFourPartsWithPowerPins()
        {
            var connector = (IConnectorPlugin)Load();
            var reserved = new List<uint>();
            var pins = new List<object[]>();
            // The plugin reports the count to reserve through the first callback and then each pin
            // through the second. The pin type is not recorded.
            connector.CreateConnectorPins(reserved.Add, (name, signal, description, type, no) =>
            {
                pins.Add(new object[] { name, signal, description, no });
                return null;
            });

            // One reservation of 58 matches the 58 pins created.
            Assert.Equal(new[] { 58u }, reserved);
            Assert.Equal(58, pins.Count);
            // IO pin n is named IOn and has the same description. Indexes 0, 25 and 50 each begin
            // a new part (F1, F2, F3) at 001. From index 54 on come the power pins, which have
            // letter-number positions.
            Assert.Equal(new object[] { "F1, 001", "IO0", "IO0", 0u }, pins[0]);
            Assert.Equal(new object[] { "F2, 001", "IO25", "IO25", 25u }, pins[25]);
            Assert.Equal(new object[] { "F3, 001", "IO50", "IO50", 50u }, pins[50]);
            Assert.Equal(new object[] { "F1, A1", "GND1", "Power supply ground (rail 1)", 54u }, pins[54]);
            Assert.Equal(new object[] { "F2, A2", "UBAT2", "Power supply input (rail 2)", 57u }, pins[57]);
        }

        [Fact]
        public void RequiredVersionIsEmptyAndAnUnknownIdGivesNull()
        {
            IVersionCompare plugin = Load();
            // RequiredVersionTable is found on the plugin's own assembly, and GetVersionInfo is
            // invoked with a null target as a static method.
            MethodInfo get = plugin.GetType().Assembly.GetType("torneTec.HostCoreServer.HWSystem.Plugin.RequiredVersionTable").GetMethod("GetVersionInfo");
            Assert.Equal("", plugin.RequiredVersion);
            // A known id maps to a pipe-separated list of key=value entries, and an unknown id
            // gives null.
            Assert.Equal(@"Version\SWVer=1.4|Version\PLVer=1.2|Info\VariantVer=1", get.Invoke(null, new object[] { "DS1664" }));
            Assert.Null(get.Invoke(null, new object[] { "DS9999" }));
        }
    }
}
