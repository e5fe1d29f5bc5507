/*
 * Exercises the DS1635 plugin through its plugin interfaces and, where needed, through static
 * helpers reached by reflection. A hand-built mounting memory image goes into
 * InitMountingParameters, and InitConfigElement then builds each channel's filter list from it.
 * Configuration is converted to module memory and back. A second test drives the self-test path:
 * memory requests chosen by action name, result bytes turned into working values, and custom
 * actions raised on the config data, which are collected in the actions list. The third test
 * checks the byte layouts of the pack and tidy helpers.
 */
using System;
using System.Linq;
using System.Text;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.DataModelActions;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>DS1635 module plugin, created by type and plugin assembly as 075's PluginLoader does.</summary>
    public class Part076Tests
    {
        /// <summary>
        /// Builds a 16-byte header followed by two 272-byte channel areas, and every offset below
        /// is absolute into that array. Byte 0 is read back as CC196 Version 255. Bytes 17 and 18
        /// become the orders 4 and 6 of the two filter sets. Fc1, Fce and Fc2 are word arrays
        /// starting at 27, 47 and 67, so the second set's words sit two bytes later: 1000 at 67 is
        /// set 1's Fc2 and 2000 at 69 is set 2's. The type texts are 20 bytes apart. Channel 2's
        /// area stays all zero.
        /// </summary>
        private static RapidProMemoryBlock MountingMemory()
        {
            // channel 1 holds two FIR filter sets, channel 2 none
            byte[] content = new byte[16 + 2 * 272];
            content[0] = 0xFF;
            content[16] = 2;
            content[17] = 4;
            content[18] = 6;
            BitConverter.GetBytes((ushort)250).CopyTo(content, 27);
            BitConverter.GetBytes((ushort)500).CopyTo(content, 47);
            BitConverter.GetBytes((ushort)1000).CopyTo(content, 67);
            BitConverter.GetBytes((ushort)2000).CopyTo(content, 69);
            Encoding.ASCII.GetBytes("LP").CopyTo(content, 87);
            Encoding.ASCII.GetBytes("BP").CopyTo(content, 107);
            return new RapidProMemoryBlock(1, RapidProMemoryRegion.Specific, 0, content);
        }

        [Fact]
        public void FilterListsComeFromTheMountedFirSetsAndTheConfigurationRoundTripsThroughMemory()
        {
            var plugin = ModuleBlockDouble.Load<IHWModulePlugin>("DS1635");
            Assert.Equal(@"Version\SWVer=1.3|missing constant=0.11|Info\VariantVer=1", ((IVersionCompare)plugin).RequiredVersion);
            IModuleBlock block = ModuleBlockDouble.Create(1635, 1, 2, out IConsistentNode properties);
            // The request sizes are taken before any mounting data exists, so they depend only on
            // the plugin and the properties node.
            Assert.Equal(new[] { 1, 271, 271 }, plugin.GetMountingParameterMemory(properties).Select(request => request.Content.Length));

            // The filter lists checked below are built from this mounted data, so it is passed in
            // before InitConfigElement.
            plugin.InitMountingParameters(new[] { MountingMemory() }, properties);
            plugin.InitConfigElement(block);

            Assert.Equal(255, properties.GetValue(@"Mounting Parameters\CC196 Version").Value);
            IConsistentValue filterA = block.Channels[0].ConfigData.GetValue(@"Configuration\Filter_A_Items");
            var filters = ((ItemRange<string>)filterA.Range).List;
            // The list has ten entries although only two sets are mounted; every entry past them
            // reads "Not used".
            Assert.Equal(10, filters.Count);
            Assert.Equal("1 :   Fc1: 250Hz,   Fce: 500Hz,   Fc2: 1000Hz,  order: 4,  LP", filters[0]);
            // The second set has zero Fc1 and Fce words, and zero words are printed as "--".
            Assert.Equal("2 :   Fc1: --,      Fce: --,      Fc2: 2000Hz,  order: 6,  BP", filters[1]);
            Assert.Equal("3     : Not used (no FIR filter coefficients programmed)", filters[2]);
            // The list's first entry is the initial selection, which the round trip at the end
            // relies on.
            Assert.Equal(filters[0], filterA.Value);
            // Channel 2's mounted area is all zero, so even its first filter C entry is "Not
            // used".
            Assert.Equal("1     : Not used (no FIR filter coefficients programmed)", block.Channels[1].ConfigData.GetValue(@"Configuration\Filter_C_Items").Value);
            Assert.True(block.ConfigData.Contains(@"System Monitoring\SelftestButton 2"));
            Assert.Equal("Failed", block.ConfigData.GetValue(@"System Monitoring\Selftest Result 1").Value);
            Assert.Equal("In2", block.Channels[1].ConfigData.GetValue("Name").Value);

            // The asserted pairs fit gain = 2^code: gain 4 is written as code 2 in byte 7, code 3
            // reads back as 8 and code 1 as 2.
            block.Channels[1].ConfigData.GetValue(@"Configuration\Input Gain").Value = 4;
            // Selecting the second list entry writes index 1 into byte 0 of the block.
            filterA.Value = filters[1];
            RapidProMemoryBlock written = Assert.Single(plugin.ConvertConfigParametersToModuleMem(block.ConfigData));
            Assert.Equal(new byte[] { 1, 0, 0, 0, 0, 0, 0, 2 }, written.Content);

            // The block returned by the write is reused with new content, so the reverse
            // conversion is tested without asking the plugin for a read request. Byte 0 = 0
            // selects the first filter again.
            written.Content = new byte[] { 0, 1, 0, 3, 0, 0, 0, 1 };
            plugin.ConvertModuleMemToConfigParameters(new[] { written }, block.ConfigData);
            Assert.Equal(filters[0], filterA.Value);
            Assert.Equal(8, block.Channels[0].ConfigData.GetValue(@"Configuration\Input Gain").Value);
            Assert.Equal(2, block.Channels[1].ConfigData.GetValue(@"Configuration\Input Gain").Value);
        }

        [Fact]
        public void SelfTestMemoryAndEventsOffWhileTheResultIsPending()
        {
            var plugin = ModuleBlockDouble.Load<IHWModulePlugin>("DS1635");
            ModulePosition position = ModuleBlockDouble.Position(1635, 1);
            IModuleBlock block = ModuleBlockDouble.Create(1635, 1, 2, out _);
            plugin.InitConfigElement(block);

            // Starting SelfTest1 yields one block containing 1. Stopping it, or any action name
            // the plugin does not handle, yields null.
            Assert.Equal(new byte[] { 1 }, Assert.Single(plugin.UpdateMeasurementActionMemory(null, null, "SelfTest1", true, position)).Content);
            Assert.Null(plugin.UpdateMeasurementActionMemory(null, null, "SelfTest1", false, position));
            Assert.Null(plugin.UpdateMeasurementActionMemory(null, null, "Statistic", true, position));
            // SelfTest2 reads from offset 9, while SelfTestX falls to offset 8, the start that the
            // result block below uses.
            Assert.Equal(9u, Assert.Single(plugin.GetMeasurementDataMemory(null, "SelfTest2", position)).Start);
            Assert.Equal(8u, Assert.Single(plugin.GetMeasurementDataMemory(null, "SelfTestX", position)).Start);
            Assert.Null(plugin.GetMeasurementDataMemory(null, "Statistic", position));

            IWorkingNode working = (IWorkingNode)block.ConfigData.CreateWorking();
            // OnCustomAction fills the actions list. xUnit creates a new class instance for each
            // test, so the list starts empty here.
            block.ConfigData.ActionEvent += OnCustomAction;
            var result = new RapidProMemoryBlock(1, RapidProMemoryRegion.Specific, 8, new byte[] { 1, 0 });
            // Byte 0 = 1 gives Result 1 "Running" and byte 1 = 0 gives Result 2 "Passed". While
            // the result is running, exactly one HWSystemDisableDataModelEvents action is raised,
            // and its text is the action name.
            plugin.ConvertMeasurementDataToWorkingData(new[] { result }, working, "SelfTest1");
            Assert.Equal("Running", working.GetValue(@"System Monitoring\Selftest Result 1").Value);
            Assert.Equal("Passed", working.GetValue(@"System Monitoring\Selftest Result 2").Value);
            Assert.Equal("SelfTest1", Assert.IsType<HWSystemDisableDataModelEvents>(Assert.Single(actions)).ToString());

            result.Content = new byte[] { 7, 0 };
            // Byte 0 = 7 gives "Failed", and no second action is raised, so the list still holds
            // only the first one.
            plugin.ConvertMeasurementDataToWorkingData(new[] { result }, working, "SelfTest1");
            Assert.Equal("Failed", working.GetValue(@"System Monitoring\Selftest Result 1").Value);
            Assert.Single(actions);
        }

        /// <summary>
        /// Collects every ActionEventArgs raised on the config data during a test.
        /// </summary>
        private readonly System.Collections.Generic.List<ActionEventArgs> actions = new System.Collections.Generic.List<ActionEventArgs>();

        [Action(ActionTarget.CustomAction)]
        private void OnCustomAction(object sender, ActionEventArgs e)
        {
            actions.Add(e);
        }

        [Fact]
        public void FirFrequenciesAreTenLittleEndianWordsAndTheVersionIsMasked()
        {
            object plugin = ModuleBlockDouble.Load<object>("DS1635");
            object[] freq = { new[] { "250" }, null, null };
            // MethodInfo.Invoke writes out parameters back into the argument array, so the packed
            // results are read from index 1 afterwards.
            plugin.GetType().GetMethod("PackFirFreq").Invoke(null, freq);
            object[] version = { 0xFF, null, null };
            plugin.GetType().GetMethod("PackCC196VersionInfo").Invoke(null, version);
            object[] back = { new byte[] { 0xFA, 0, 1 }, null, null };
            plugin.GetType().GetMethod("TidyFirFreq").Invoke(null, back);

            // The single string "250" packs as FA 00, followed by 18 zero bytes for the nine unset
            // words of the ten.
            Assert.Equal(new byte[] { 0xFA, 0 }.Concat(new byte[18]), (byte[])freq[1]);
            Assert.Equal((byte)0x15, version[1]);
            // The input FA 00 01 reads as 250, and the lone trailing byte yields 65535.
            Assert.Equal(new[] { "250", "65535" }, ((string[])back[1]).Take(2));
        }
    }
}
