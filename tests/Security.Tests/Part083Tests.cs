/*
 * Loads a hardware plugin by its qualified type name through AssemblyLoader and checks three of
 * its behaviours: the required-version string with an unknown-id lookup, how microcontroller
 * component parts are grouped, and which slot-channel pins get descriptions. Each test loads a new
 * instance and casts it to the interface it exercises.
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
    /// <summary>DS1603 processor board plugin, loaded as 075's PluginLoader loads it: by type and plugin assembly.</summary>
    public class Part083Tests
    {
        private static IVersionCompare Load()
        {
            // The name pairs the full type name with the plugin assembly's name after the comma.
            return AssemblyLoader.CreateObject<IVersionCompare>("torneTec.HostCoreServer.HWSystem.Plugin.DS1603Plugin, torneTec.Hcs.HWSystem.Plugin.DS1603");
        }

        [Fact]
        public void RequiredVersionOfTheBoardAndEmptyForAnUnknownId()
        {
            IVersionCompare plugin = Load();
            // The table type is reached by name from the plugin's own assembly; GetVersionInfo is
            // invoked with a null target, that is, as a static method.
            MethodInfo get = plugin.GetType().Assembly.GetType("torneTec.HostCoreServer.HWSystem.Plugin.RequiredVersionTable").GetMethod("GetVersionInfo");
            Assert.Equal(@"Version\BfWVer=1.2|Version\IoPLVer=1.2", plugin.RequiredVersion);
            // An id with no entry gives the empty string, not null.
            Assert.Equal("", get.Invoke(null, new object[] { "DS9999" }));
        }

        [Fact]
        public void MicroControllerBlocksSpreadOverSeveralPinBlocks()
        {
            var parts = new List<IList<MCComponentPart>>();
            // The factory records each parts list it receives and returns a fake component.
            var components = new List<ICNComponent>();
            ((IComputationNodePlugin)Load()).CreateMCModule(components, p => { parts.Add(p); return new Fake<ICNComponent>().Obj; });

            Assert.Equal(17, components.Count);
            Assert.Equal(4, parts.Single(p => p[0].Name == "eTPU B").Count);
            Assert.Equal(3, parts.Single(p => p[0].Name == "eMIOS").Count);
            // The 15 single-part lists plus the eTPU B and eMIOS lists make 17, so the plugin
            // creates one component per factory call.
            Assert.Equal(15, parts.Count(p => p.Count == 1));
        }

        [Fact]
        public void SlotChannelPinsTwentyNineToThirtyOneAreLabelledForInternalUse()
        {
            // Both connectors share this list, so IndexOf gives a pin's position, 0 to 31.
            var pins = Enumerable.Range(0, 32).Select(i => new Fake<IConnectorPin>().Obj).ToList();
            IConnector slot = new Fake<IConnector>().Set("ConnectorType", ConnectorType.SlotChannel).Set("Pins", pins).Obj;
            IConnector mc = new Fake<IConnector>().Set("ConnectorType", ConnectorType.MC).Set("Pins", pins).Obj;
            var calls = new List<object[]>();
            var routing = (IRoutingPlugin)Load();
            // Exactly three calls are expected, so the MC connector, although it holds the same
            // pins, produces none.
            routing.SetPinDescriptions(new List<IConnector> { slot, mc }, (pin, name, description, type) => calls.Add(new object[] { pins.IndexOf(pin), name, description, type }), null);

            Assert.Equal(new[]
            {
                new object[] { 29, "P_TXD", "For internal use", ConnectorPinType.SoftWired },
                new object[] { 30, "P_RXD", "For internal use", ConnectorPinType.SoftWired },
                new object[] { 31, "P_GND", "For internal use", ConnectorPinType.SoftWired },
            }, calls.ToArray());
        }
    }
}
