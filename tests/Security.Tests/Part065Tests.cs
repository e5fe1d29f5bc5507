/*
 * Loads a connector plugin through AssemblyLoader by an assembly-qualified type name, then checks
 * the pins it reports and its table of required versions. Pins are created through two callbacks:
 * one receives the pin count and the other receives each pin's name, signal, description, type and
 * number.
 */
using System.Collections.Generic;
using System.Reflection;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>DS1672 connector plugin, loaded as 075's PluginLoader loads it: by type and plugin assembly.</summary>
    public class Part065Tests
    {
        private static IVersionCompare Load()
        {
            // The string gives the type name followed by its assembly. AssemblyLoader resolves and
            // instantiates the type as the requested interface, and callers cast the result to
            // whichever other interface they need.
            return AssemblyLoader.CreateObject<IVersionCompare>("torneTec.HostCoreServer.HWSystem.Plugin.DS1672Plugin, torneTec.Hcs.HWSystem.Plugin.DS1672");
        }

        [Fact]
        public void ConnectorPinsOfThreeParts()
        {
            var connector = (IConnectorPlugin)Load();
            var reserved = new List<uint>();
            var pins = new List<object[]>();
            connector.CreateConnectorPins(reserved.Add, (name, signal, description, type, no) =>
            {
                pins.Add(new object[] { name, signal, description, type, no });
                return null;
            });

            // The count callback runs once with 104. Pin 50 opens part F2 and pin 103 is the
            // fourth pin of F3, so F1 and F2 hold 50 pins each and F3 holds 4.
            Assert.Equal(new[] { 104u }, reserved);
            Assert.Equal(104, pins.Count);
            Assert.Equal(new object[] { "F1, 001", "IO0", "IO0", ConnectorPinType.Connector, 0u }, pins[0]);
            Assert.Equal(new object[] { "F2, 001", "IO50", "IO50", ConnectorPinType.Connector, 50u }, pins[50]);
            Assert.Equal(new object[] { "F3, 004", "IO103", "IO103", ConnectorPinType.Connector, 103u }, pins[103]);
        }

        [Fact]
        public void RequiredVersionIsEmptyAndAnUnknownIdGivesEmpty()
        {
            IVersionCompare plugin = Load();
            // The table class is looked up by name in the plugin's own assembly, and its static
            // method is invoked with a null target.
            MethodInfo get = plugin.GetType().Assembly.GetType("torneTec.HostCoreServer.HWSystem.Plugin.RequiredVersionTable").GetMethod("GetVersionInfo");
            Assert.Equal("", plugin.RequiredVersion);
            Assert.Equal(@"Version\SWVer=1.2|Version\MicroControllerVersion=1.1", get.Invoke(null, new object[] { "DS1607" }));
            // An id that is not in the table gives an empty string, not null.
            Assert.Equal("", get.Invoke(null, new object[] { "DS9999" }));
        }
    }
}
