/*
 * Loads the DS1602 processor board plugin by assembly-qualified type name and tests it through
 * three interfaces: version requirements, creation of micro-controller components, and connector
 * pin descriptions. The plugin's own assembly is also searched by reflection for
 * RequiredVersionTable, whose static lookup is called directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>DS1602 processor board plugin, loaded as 075's PluginLoader loads it: by type and plugin assembly.</summary>
    public class Part077Tests
    {
        private static IVersionCompare Load()
        {
            // The string names the type first and the assembly after the comma.
            return AssemblyLoader.CreateObject<IVersionCompare>("torneTec.HostCoreServer.HWSystem.Plugin.DS1602Plugin, torneTec.Hcs.HWSystem.Plugin.DS1602");
        }

        [Fact]
        public void RequiredVersionOfTheBoardAndEmptyForAnUnknownId()
        {
            IVersionCompare plugin = Load();
            // GetVersionInfo is static, which is why Invoke below is given a null target.
            MethodInfo get = plugin.GetType().Assembly.GetType("torneTec.HostCoreServer.HWSystem.Plugin.RequiredVersionTable").GetMethod("GetVersionInfo");
            Assert.Equal(@"Version\BfWVer=1.3|Version\IoPLVer=1.0", plugin.RequiredVersion);
            // An unknown ID gives an empty string, not null.
            Assert.Equal("", get.Invoke(null, new object[] { "DS9999" }));
        }

        [Fact]
        public void MicroControllerBlocksWithMiosGroupingTwoSubBlocks()
        {
            var parts = new List<IList<MCComponentPart>>();
            var components = new List<ICNComponent>();
            ((IComputationNodePlugin)Load()).CreateMCModule(components, p =>
            {
                // The callback receives each component's part list and must return a component.
                // The fake has an empty SubComponents list so that a grouping block can fill it.
                parts.Add(p);
                return new Fake<ICNComponent>().Set("SubComponents", new List<ICNComponent>()).Obj;
            });

            // There are 17 part lists but only 15 top-level components, because PWMSM and DASM
            // become the two sub-blocks of MIOS (index 4) instead of standing alone.
            Assert.Equal(15, components.Count);
            Assert.Equal(new[] { "BIT", "TPU_A", "TPU_B", "TPU_C", "MIOS", "PWMSM", "DASM", "SER", "ADCTRIG", "QADC", "TouCAN_A", "TouCAN_B", "TouCAN_C", "SER_A", "SER_B", "SER_C", "SER_D" },
                parts.Select(p => p.Single().Name).ToArray());
            Assert.Equal(2, components[4].SubComponents.Count);
            // parts[5] is PWMSM, whose first pin is 89.
            Assert.Equal(89u, parts[5][0].StartPinNo);
        }

        [Fact]
        public void McConnectorPinsGetNoDescriptionsFromTheEmptyTables()
        {
            var pins = Enumerable.Range(0, 40).Select(i => new Fake<IConnectorPin>().Obj).ToList();
            IConnector connector = new Fake<IConnector>().Set("ConnectorType", ConnectorType.MC).Set("Pins", pins).Obj;
            int calls = 0;
            var routing = (IRoutingPlugin)Load();
            // The callback only counts its calls, and the count stays at zero because the
            // description tables give nothing for the 40 MC pins.
            routing.SetPinDescriptions(new List<IConnector> { connector }, (pin, name, description, type) => calls++, null);

            Assert.Equal(0, calls);
            Assert.Null(routing.GetConnectedPins(null));
        }
    }
}
