/*
 * Tests the DS1662 plugin. Configuration read requests are decoded into per-channel limits and
 * clamping settings, and the clamping settings are written back. The module temperature is read in
 * sixteenths of a degree, and a static tidy helper is reached through reflection.
 * InitConfigElement runs before every conversion, since the channel nodes it creates are where
 * values land.
 */
using System.Linq;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>DS1662 module plugin, created by type and plugin assembly as 075's PluginLoader does.</summary>
    public class Part081Tests
    {
        [Fact]
        public void ChannelLimitsComeFromTheSolderBridgesAndTheClampingSettingRoundTrips()
        {
            var plugin = ModuleBlockDouble.Load<IHWModulePlugin>("DS1662");
            Assert.Equal(@"Version\SWVer=1.4|Info\VariantVer=1", ((IVersionCompare)plugin).RequiredVersion);
            IModuleBlock block = ModuleBlockDouble.Create(1662, 1, 6, out _);

            plugin.InitConfigElement(block);

            // Before any memory is read, channel 6 is "equipped".
            Assert.Equal("equipped", block.Channels[5].ConfigData.GetValue(@"Configuration\Clamping Voltage").Value);
            Assert.True(block.ConfigData.Contains(@"System Monitoring\Actual Temperature"));
            RapidProMemoryBlock[] read = plugin.GetConfigParameterMemory(block);
            // The requests are printed as "region start length" and sorted, so the order in which
            // the plugin returns them does not matter.
            Assert.Equal(new[] { "Specific 0 2", "Specific 16 2", "SpecificReadWrite 0 12" }, read.Select(b => b.Region + " " + b.Start + " " + b.Content.Length).OrderBy(s => s));

            // The first two bytes, 01 00, go into the read-only block at offset 0.
            read.Single(b => b.Region == RapidProMemoryRegion.Specific && b.Start == 0).Content = new byte[] { 0x01, 0x00 };
            // The 12-byte block acts as one word per channel, and only channel 2's word (bytes 2
            // and 3) is 0xFFFF.
            read.Single(b => b.Region == RapidProMemoryRegion.SpecificReadWrite).Content = new byte[] { 0, 0, 0xFF, 0xFF, 0, 0, 0, 0, 0, 0, 0, 0 };
            plugin.ConvertModuleMemToConfigParameters(read, block.ConfigData);

            // Channels are counted from 1 here, while Channels is indexed from 0.
            IConsistentNode Channel(int n) => block.Channels[n - 1].ConfigData.GetNode("Configuration");
            Assert.Equal(new object[] { 2.2, 70.0, 500.0 }, new[] { "Max Amperage", "Clamp Voltage", "Inner Resistance" }.Select(v => Channel(1).GetValue(v).Value));
            // Channel 2's 0xFFFF word gives no limits: 0 A, NaN volts and infinite resistance, and
            // below it reads "not equipped".
            Assert.Equal(new object[] { 0.0, double.NaN, double.PositiveInfinity }, new[] { "Max Amperage", "Clamp Voltage", "Inner Resistance" }.Select(v => Channel(2).GetValue(v).Value));
            Assert.Equal(new object[] { 2.2, 45.0, 450.0 }, new[] { "Max Amperage", "Clamp Voltage", "Inner Resistance" }.Select(v => Channel(3).GetValue(v).Value));
            Assert.Equal(new object[] { 1.1, 45.0, 1000.0 }, new[] { "Max Amperage", "Clamp Voltage", "Inner Resistance" }.Select(v => Channel(6).GetValue(v).Value));
            Assert.Equal("not equipped", Channel(2).GetValue("Clamping Voltage").Value);

            Channel(2).GetValue("Clamping Voltage").Value = "equipped";
            Channel(4).GetValue("Clamping Voltage").Value = "not equipped";
            RapidProMemoryBlock written = Assert.Single(plugin.ConvertConfigParametersToModuleMem(block.ConfigData));
            // Channel 2 set to equipped writes 0 into bytes 2 and 3, and channel 4 set to not
            // equipped writes 0xFFFF into bytes 6 and 7.
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 0xFF, 0xFF, 0, 0, 0, 0 }, written.Content);
        }

        [Fact]
        public void SystemMonitoringIsReadForTheModuleInSixteenthsOfADegree()
        {
            var plugin = ModuleBlockDouble.Load<IHWModulePlugin>("DS1662");
            var measurement = (IMeasurementDataPluginBase)plugin;
            ModulePosition position = ModuleBlockDouble.Position(1662, 1);
            IModuleBlock block = ModuleBlockDouble.Create(1662, 1, 6, out _);
            plugin.InitConfigElement(block);

            // The module-wide request starts at 16, the same place as the 2-byte read block listed
            // earlier.
            RapidProMemoryBlock request = Assert.Single(measurement.GetMeasurementDataMemory(null, "System Monitoring", position));
            Assert.Equal(16u, request.Start);
            // A channel, another name or a null name gets no request.
            Assert.Null(measurement.GetMeasurementDataMemory(ModuleBlockDouble.Channel(1), "System Monitoring", position));
            Assert.Null(measurement.GetMeasurementDataMemory(null, "Statistic", position));
            Assert.Null(measurement.GetMeasurementDataMemory(null, null, position));

            IWorkingNode working = (IWorkingNode)block.ConfigData.CreateWorking();
            // 0x0198 = 408, and 408 / 16 = 25.5.
            request.Content = new byte[] { 0x98, 0x01 };
            measurement.ConvertMeasurementDataToWorkingData(new[] { request }, working, "System Monitoring");
            Assert.Equal(25.5, working.GetValue(@"System Monitoring\Actual Temperature").Value);
            // 0xFFF8 is -8 as a signed word, and -8 / 16 = -0.5. This value is then checked on the
            // config data, not on the working node.
            request.Content = new byte[] { 0xF8, 0xFF };
            measurement.ConvertMeasurementDataToWorkingData(new[] { request }, working, "System Monitoring");
            Assert.Equal(-0.5, block.ConfigData.GetValue(@"System Monitoring\Actual Temperature").Value);

            var defaults = new ConsistentNode("ConfigData");
            // The default is set directly under the given node, with no "System Monitoring" path
            // in front.
            plugin.SetDefaultValues(defaults, position);
            Assert.Equal(0.0, defaults.GetValue("Actual Temperature").Value);
        }

        [Fact]
        public void SolderBridgeBitsOfChannelTwoAndUnlistedDescriptors()
        {
            object plugin = ModuleBlockDouble.Load<object>("DS1662");
            // Builds Channel 2 / Configuration / Max Amperage so that the helper finds channel 2
            // above the value.
            var channel2 = new ConsistentNode("Channel 2");
            var configuration = new ConsistentNode("Configuration");
            var value = new ConsistentValue("Max Amperage", 0.0);
            configuration.Add(value);
            channel2.Add(configuration);

            // 18 00 gives 3.96 and 08 80 gives 5.28, while 38 80 yields NaN.
            Assert.Equal(3.96, Tidy(plugin, "TidyMaxAmperage", new byte[] { 0x18, 0x00 }, value));
            Assert.Equal(5.28, Tidy(plugin, "TidyMaxAmperage", new byte[] { 0x08, 0x80 }, value));
            Assert.True(double.IsNaN(Tidy(plugin, "TidyMaxAmperage", new byte[] { 0x38, 0x80 }, value)));
            // A value with no channel above it leaves the output at its initial 7.0.
            Assert.Equal(7.0, Tidy(plugin, "TidyMaxAmperage", new byte[] { 0x08, 0x00 }, new ConsistentValue("Max Amperage", 0.0)));
        }

        /// <summary>
        /// Invoke writes the out result into the argument array, so slot 1 starts at 7.0 and holds
        /// the result afterwards.
        /// </summary>
        private static double Tidy(object plugin, string method, byte[] input, IConsistentValue value)
        {
            object[] arguments = { input, 7.0, value };
            plugin.GetType().GetMethod(method).Invoke(null, arguments);
            return (double)arguments[1];
        }
    }
}
