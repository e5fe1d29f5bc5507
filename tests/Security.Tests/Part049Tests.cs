/*
 * Loads a module plugin through ModuleBlockDouble and checks how it fills a module block's
 * configuration tree. It also checks converting that tree to a memory block and back, and setting
 * default values by variant. The thermocouple type of each channel is packed as its index in the
 * value's range, and a value outside the range is packed as 0xFF. Reading memory back maps 0xFF to
 * "-".
 */
using System.Linq;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>DS1638 module plugin, created by type and plugin assembly as 075's PluginLoader does.</summary>
    public class Part049Tests
    {
        [Fact]
        public void ConfigurationTreeOfTheAnalogInputsRoundTripsThroughMemory()
        {
            var plugin = ModuleBlockDouble.Load<IHWModulePlugin>("DS1638");
            Assert.Equal(@"Version\SWVer=1.0|missing constant=0.7|Info\VariantVer=1", ((IVersionCompare)plugin).RequiredVersion);
            // Variant 1 here; the variant-zero test passes 0 in the same position.
            IModuleBlock block = ModuleBlockDouble.Create(1638, 1, 8, out _);

            plugin.InitConfigElement(block);

            // Channels are zero-based, so Channels[2] is the third channel, named Analog3, and
            // Channels[6] carries the description for channel 7.
            Assert.Equal("Analog3", block.Channels[2].ConfigData.GetValue("Name").Value);
            Assert.Equal("Analog output channel 7", block.Channels[6].ConfigData.GetValue("Description").Value);
            IConsistentValue type3 = block.Channels[2].ConfigData.GetValue(@"Configuration\Thermocouple Type");
            Assert.Equal("K", type3.Value);
            // Channels[5] gets no Configuration node, so only some channels carry a thermocouple
            // type.
            Assert.False(block.Channels[5].ConfigData.Contains("Configuration"));
            Assert.Equal(1, block.ConfigData.GetValue("ModuleMigrateVersion").Value);

            type3.Value = "J";
            // K packs as 3 and J as 2, so setting the third channel to J gives 3,3,2,3,3 for the
            // first five channels.
            RapidProMemoryBlock written = Assert.Single(plugin.ConvertConfigParametersToModuleMem(block.ConfigData));
            Assert.Equal(new byte[] { 3, 3, 2, 3, 3 }, written.Content);
            // GetConfigParameterMemory gives one block of five zero bytes, not the values just
            // written.
            Assert.Equal(new byte[5], Assert.Single(plugin.GetConfigParameterMemory(block)).Content);

            // Reading back, 0, 1 and 4 become B, E and T, while 0xFF and 5 both become "-".
            written.Content = new byte[] { 0, 1, 4, 0xFF, 5 };
            plugin.ConvertModuleMemToConfigParameters(new[] { written }, block.ConfigData);
            Assert.Equal(new[] { "B", "E", "T", "-", "-" }, block.Channels.Take(5).Select(c => c.ConfigData.GetValue(@"Configuration\Thermocouple Type").Value));
        }

        [Fact]
        public void DefaultValuesAddTheSystemMonitoringOfTheVariantOnly()
        {
            var plugin = ModuleBlockDouble.Load<IHWModulePlugin>("DS1638");
            var configuration = new ConsistentNode("ConfigData");

            // Variant 2 adds nothing; only variant 1 gets a Board Temperature value, defaulting to
            // 0.0.
            plugin.SetDefaultValues(configuration, ModuleBlockDouble.Position(1638, 2));
            Assert.Empty(configuration);
            plugin.SetDefaultValues(configuration, ModuleBlockDouble.Position(1638, 1));
            Assert.Equal(0.0, configuration.GetValue("Board Temperature").Value);
            // With no block given, no memory is returned.
            Assert.Null(plugin.GetConfigParameterMemory(null));
        }

        [Fact]
        public void VariantZeroLeavesTheBlockAsItIs()
        {
            var plugin = ModuleBlockDouble.Load<IHWModulePlugin>("DS1638");
            IModuleBlock block = ModuleBlockDouble.Create(1638, 0, 8, out _);

            plugin.InitConfigElement(block);

            // For variant 0 the block gets no values and the first channel's configuration stays
            // empty.
            Assert.Empty(block.ConfigData.OfType<IConsistentValue>());
            Assert.Empty(block.Channels[0].ConfigData);
        }

        [Fact]
        public void ThermocoupleTypeIsItsIndexAndNoneIsFF()
        {
            // PackThermocoupleType and TidyThermocoupleType are static and reached by reflection,
            // so their out or ref results come back in the argument arrays.
            object plugin = ModuleBlockDouble.Load<object>("DS1638");
            var value = new ConsistentValue("Thermocouple Type", "", true, false, "K", new ItemRange<string>(new[] { "B", "E", "J", "K", "T", "-" }));
            byte packed = 0;
            string tidied = null;

            object[] pack = { "T", packed, value };
            plugin.GetType().GetMethod("PackThermocoupleType").Invoke(null, pack);
            // T is at index 4 in the range B, E, J, K, T, "-".
            Assert.Equal((byte)4, pack[1]);
            pack = new object[] { "X", packed, value };
            plugin.GetType().GetMethod("PackThermocoupleType").Invoke(null, pack);
            // A value outside the range packs as 0xFF.
            Assert.Equal((byte)0xFF, pack[1]);
            object[] tidy = { (byte)3, tidied, value };
            plugin.GetType().GetMethod("TidyThermocoupleType").Invoke(null, tidy);
            // Index 3 turns back into K.
            Assert.Equal("K", tidy[1]);
        }
    }
}
