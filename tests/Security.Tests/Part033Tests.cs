/*
 * Checks the DS1631 module plugin loaded through ModuleBlockDouble. The tests cover building the
 * configuration tree, turning configuration into module memory blocks, reading mounting parameters
 * from memory, and choosing measurement memory. Each test loads the plugin afresh and builds a
 * module block or position for type 1631. Memory comes back as blocks with a start offset and byte
 * content, which the asserts compare directly.
 */
using System;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>DS1631 module plugin, created by type and plugin assembly as 075's PluginLoader does.</summary>
    public class Part033Tests
    {
        [Fact]
        public void ConfigurationTreeTakesTheRackRangesAndTheChannelsSupportedFrequencies()
        {
            var plugin = ModuleBlockDouble.Load<IHWModulePlugin>("DS1631");
            Assert.Equal(@"Version\SWVer=1.4|Info\VariantVer=1", plugin.RequiredVersion);
            // Mounting parameters are added to the returned node before InitConfigElement, which
            // reads them to build the channel ranges.
            IModuleBlock block = ModuleBlockDouble.Create(1631, 1, 2, out IConsistentNode properties);
            var channel = new ConsistentNode("Channel 1");
            channel.Add(new ConsistentValue("Supported Frequencies", new[] { 20000, 10000 }));
            var mounting = new ConsistentNode("Mounting Parameters");
            mounting.Add(channel);
            properties.Add(mounting);

            plugin.InitConfigElement(block);

            IConsistentValue input = block.ConfigData.GetValue(@"Configuration\Input Voltage");
            Assert.Equal("bipolar", input.Value);
            Assert.Equal(new[] { "bipolar", "unipolar" }, ((ItemRange<string>)input.Range).List);
            IConsistentValue filter = block.Channels[0].ConfigData.GetValue(@"Configuration\Low Pass Filter Frequency");
            // Channel 1's supported frequencies become the filter range sorted ascending, and the
            // lowest, 10000, becomes the value.
            Assert.Equal(new[] { 10000, 20000 }, ((ItemRange<int>)filter.Range).List);
            Assert.Equal(10000, filter.Value);
            // Channel 2 has no supported frequencies, so its filter gets no range.
            Assert.Null(block.Channels[1].ConfigData.GetValue(@"Configuration\Low Pass Filter Frequency").Range);
            // The mounting array keeps its own order, so the sort does not touch it.
            Assert.Equal(new[] { 20000, 10000 }, (int[])channel.GetValue("Supported Frequencies").Value);

            filter.Value = 20000;
            input.Value = "unipolar";
            RapidProMemoryBlock[] memory = plugin.ConvertConfigParametersToModuleMem(block.ConfigData);
            Assert.Equal(new[] { 0u, 2u }, Array.ConvertAll(memory, b => b.Start));
            // The block at offset 0 holds one byte, 1, after the input voltage is set to unipolar.
            Assert.Equal(new byte[] { 1 }, memory[0].Content);
            // Read as little-endian 16-bit words, 0x4E20 is 20000, channel 1's new filter value,
            // and 0x2710 is 10000.
            Assert.Equal(new byte[] { 0x20, 0x4E, 0x10, 0x27 }, memory[1].Content);
        }

        [Fact]
        public void MountingMemoryIsReadIntoVersionedMountingParameters()
        {
            var plugin = ModuleBlockDouble.Load<IHWModulePlugin>("DS1631");
            ModuleBlockDouble.Create(1631, 1, 2, out IConsistentNode properties);

            // The plugin asks for two blocks, at offsets 32 and 40, whose contents the test then
            // fills as a device read would.
            RapidProMemoryBlock[] map = plugin.GetMountingParameterMemory(properties);
            Assert.Equal(new[] { 32u, 40u }, Array.ConvertAll(map, b => b.Start));
            map[0].Content = new byte[] { 0x90, 0x01 };
            // Four little-endian 16-bit frequencies: 10000, 20000, 20000, 10000. Channel 2's
            // supported frequencies come from the last two.
            map[1].Content = new byte[] { 0x10, 0x27, 0x20, 0x4E, 0x20, 0x4E, 0x10, 0x27 };
            plugin.InitMountingParameters(map, properties);

            Assert.Equal(1.0, properties.GetValue(@"Mounting Parameters\Input Voltage Range").Value);
            Assert.Equal(new[] { 20000, 10000 }, (int[])properties.GetValue(@"Mounting Parameters\Channel 2\Supported Frequencies").Value);
            // Reading mounting memory also records MigrateVersion 1.
            Assert.Equal(1, properties.GetValue(@"Mounting Parameters\MigrateVersion").Value);
            // A properties node without mounting parameters gets no memory map.
            Assert.Null(plugin.GetMountingParameterMemory(new ConsistentNode("Properties")));
        }

        [Fact]
        public void MeasurementMemoryOnlyForModuleSystemMonitoring()
        {
            var plugin = ModuleBlockDouble.Load<IHWModulePlugin>("DS1631");
            ModulePosition position = ModuleBlockDouble.Position(1631, 1);

            // Only a module-level request, with no channel, under System Monitoring yields memory:
            // one block of four bytes.
            RapidProMemoryBlock block = Assert.Single(plugin.GetMeasurementDataMemory(null, "System Monitoring", position));
            Assert.Equal(4, block.Content.Length);
            Assert.Null(plugin.GetMeasurementDataMemory(ModuleBlockDouble.Channel(1), "System Monitoring", position));
            Assert.Null(plugin.GetMeasurementDataMemory(null, "Signal Monitoring", position));
        }
    }
}
