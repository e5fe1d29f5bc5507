/*
 * Tests the DS1626 module plugin: building its configuration tree, converting that tree to and
 * from module memory, locating measurement memory, packing values in tenths of volts, and checking
 * mounting parameters. ModuleBlockDouble uses a RealProxy to produce IModuleBlock, IModuleChannel
 * or IHWChannel objects that answer each call from a dictionary keyed by method name. Because of
 * that, the plugin reads and writes real ConsistentNode trees, which the tests inspect afterwards.
 * Plugins are created by assembly-qualified type name, and the static conversion methods are
 * reached through reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>A module block as the frame hands it to a module plugin: properties, config data, position, channels "Channel n".</summary>
    internal class ModuleBlockDouble : RealProxy
    {
        /// <summary>
        /// Answers keyed by the called method's name; property getters appear as get_ followed by
        /// the property name.
        /// </summary>
        private readonly Dictionary<string, object> answers = new Dictionary<string, object>();

        private ModuleBlockDouble(Type type) : base(type) { }

        /// <summary>
        /// Builds a block whose Properties hold Info\VariantVer and whose ConfigData holds one
        /// "Channel n" node per channel, numbered from 1. Each channel proxy answers ConfigData
        /// with the node created for it.
        /// </summary>
        public static IModuleBlock Create(uint dsNumber, uint variant, int channels, out IConsistentNode properties)
        {
            var double_ = new ModuleBlockDouble(typeof(IModuleBlock));
            properties = new ConsistentNode("Properties");
            var info = new ConsistentNode("Info");
            info.Add(new ConsistentValue("VariantVer", variant));
            properties.Add(info);
            var config = new ConsistentNode("ConfigData");
            var list = new List<IModuleChannel>();
            // The uint counter and the int count are compared as long, so a count of zero or less
            // gives no channels.
            for (uint n = 1; n <= channels; n++)
            {
                var channelData = new ConsistentNode("Channel " + n);
                config.Add(channelData);
                var channel = new ModuleBlockDouble(typeof(IModuleChannel));
                channel.answers["get_ChannelNo"] = n;
                channel.answers["get_ConfigData"] = channelData;
                list.Add((IModuleChannel)channel.GetTransparentProxy());
            }
            double_.answers["get_Properties"] = properties;
            double_.answers["get_ConfigData"] = config;
            double_.answers["get_Channels"] = list;
            double_.answers["get_ModulePosition"] = Position(dsNumber, variant);
            return (IModuleBlock)double_.GetTransparentProxy();
        }

        /// <summary>
        /// The position given to the block and to the measurement tests; only dsNumber and variant
        /// vary.
        /// </summary>
        public static ModulePosition Position(uint dsNumber, uint variant)
        {
            return new ModulePosition(1, 1, 2, 1, 3, new uint[] { 3 }, dsNumber, variant, 0, "SC");
        }

        public static IHWChannel Channel(uint channelNo)
        {
            var channel = new ModuleBlockDouble(typeof(IHWChannel));
            channel.answers["get_ChannelNo"] = channelNo;
            return (IHWChannel)channel.GetTransparentProxy();
        }

        /// <summary>
        /// Creates the type &lt;ds&gt;Plugin from the assembly
        /// torneTec.Hcs.HWSystem.Plugin.&lt;ds&gt;; the as cast yields null when the plugin does
        /// not implement T.
        /// </summary>
        public static T Load<T>(string ds) where T : class
        {
            return AssemblyLoader.CreateObject<IVersionCompare>("torneTec.HostCoreServer.HWSystem.Plugin." + ds + "Plugin, torneTec.Hcs.HWSystem.Plugin." + ds) as T;
        }

        public static T Call<T>(object plugin, string method, params object[] arguments)
        {
            try
            {
                return (T)plugin.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(null, arguments);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Answers every call from the dictionary. A member with no answer returns the default of
        /// its value-type result, or null for reference types and void, so interface members the
        /// tests do not use need no setup.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Type returnType = ((MethodInfo)call.MethodBase).ReturnType;
            if (!answers.TryGetValue(call.MethodName, out object result))
            {
                result = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            }
            // No out arguments are passed back.
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    /// <summary>DS1626 module plugin, created by type and plugin assembly as 075's PluginLoader does.</summary>
    public class Part021Tests
    {
        /// <summary>
        /// Puts UMIN and UMAX next to Info in the block properties; the plugin takes each channel's
        /// output-voltage range from them.
        /// </summary>
        private static IModuleBlock Block(double umin, double umax, out IConsistentNode properties)
        {
            IModuleBlock block = ModuleBlockDouble.Create(1626, 1, 4, out properties);
            var mounting = new ConsistentNode("Mounting Parameters");
            mounting.Add(new ConsistentValue("UMIN", umin));
            mounting.Add(new ConsistentValue("UMAX", umax));
            properties.Add(mounting);
            return block;
        }

        [Fact]
        public void ConfigurationTreeGetsOutputVoltageRangeFromMountingAndRoundTripsThroughMemory()
        {
            var plugin = ModuleBlockDouble.Load<IHWModulePlugin>("DS1626");
            Assert.Equal(@"Version\SWVer=1.4|Info\VariantVer=1", ((IVersionCompare)plugin).RequiredVersion);
            IModuleBlock block = Block(0, 10, out _);

            plugin.InitConfigElement(block);

            // Channels[2] is channel number 3, which is why its name is Out3 below.
            IConsistentValue voltage = block.Channels[2].ConfigData.GetValue(@"Configuration\Output Voltage");
            var range = Assert.IsType<MinMaxRange<double>>(voltage.Range);
            Assert.Equal(0.0, range.MinValue);
            Assert.Equal(10.0, range.MaxValue);
            Assert.Equal(1, block.ConfigData.GetValue("ModuleMigrateVersion").Value);
            Assert.Equal("Out3", block.Channels[2].ConfigData.GetValue("Name").Value);
            Assert.True(block.ConfigData.Contains(@"System Monitoring\Actual Temperature"));

            voltage.Value = 2.5;
            // After channel 3 is set to 2.5 V, the single memory block holds one byte per channel
            // in tenths of a volt: 25 at index 2 and zero elsewhere.
            RapidProMemoryBlock[] memory = plugin.ConvertConfigParametersToModuleMem(block.ConfigData);
            RapidProMemoryBlock written = Assert.Single(memory);
            Assert.Equal(new byte[] { 0, 0, 25, 0 }, written.Content);

            // Content is changed on the block object that the array holds, so reading back sees
            // 10, 20, 30, 40: channel 3 gets 3.0 V and channel 1 gets 1.0 V.
            written.Content = new byte[] { 10, 20, 30, 40 };
            plugin.ConvertModuleMemToConfigParameters(memory, block.ConfigData);
            Assert.Equal(3.0, voltage.Value);
            Assert.Equal(1.0, block.Channels[0].ConfigData.GetValue(@"Configuration\Output Voltage").Value);
        }

        [Fact]
        public void MeasurementMemoryOnlyForKnownTypesAndSystemMonitoringOnlyForTheModule()
        {
            var plugin = ModuleBlockDouble.Load<IMeasurementDataPluginBase>("DS1626");
            ModulePosition position = ModuleBlockDouble.Position(1626, 1);

            // Module-level System Monitoring memory is one byte starting at 16.
            RapidProMemoryBlock block = Assert.Single(plugin.GetMeasurementDataMemory(null, "System Monitoring", position));
            Assert.Equal(16u, block.Start);
            Assert.Equal(new byte[1], block.Content);
            // Signal Monitoring gives an empty array without a channel, while channel 3 has its
            // own block at 10. System Monitoring with a channel, an unknown type and a null type
            // all give null rather than an empty array.
            Assert.Empty(plugin.GetMeasurementDataMemory(null, "Signal Monitoring", position));
            Assert.Equal(10u, Assert.Single(plugin.GetMeasurementDataMemory(ModuleBlockDouble.Channel(3), "Signal Monitoring", position)).Start);
            Assert.Null(plugin.GetMeasurementDataMemory(ModuleBlockDouble.Channel(1), "System Monitoring", position));
            Assert.Null(plugin.GetMeasurementDataMemory(null, "Unknown", position));
            Assert.Null(plugin.GetMeasurementDataMemory(null, null, position));
        }

        [Fact]
        public void ValuePackingInTenthVoltsAndZeroAsNoTemperature()
        {
            object plugin = ModuleBlockDouble.Load<object>("DS1626");
            // Type.GetMethod by name finds public methods, and CreateDelegate binds each static
            // converter to one of the private delegate types below, whose signatures it must
            // match.
            var pack = (ModifyDouble)Delegate.CreateDelegate(typeof(ModifyDouble), plugin.GetType().GetMethod("PackOutputVoltageMonitor"));
            var tidy = (TidyByte)Delegate.CreateDelegate(typeof(TidyByte), plugin.GetType().GetMethod("TidyOutputVoltageMonitor"));
            var packTemperature = (ModifyDouble)Delegate.CreateDelegate(typeof(ModifyDouble), plugin.GetType().GetMethod("PackActualTemperature"));
            var tidyTemperature = (TidyByte)Delegate.CreateDelegate(typeof(TidyByte), plugin.GetType().GetMethod("TidyActualTemperature"));
            byte b = 0;
            double d = 0;

            // 2.5 V packs to 25 tenths, and 25 unpacks to 2.5.
            pack(2.5, ref b, null);
            Assert.Equal(25, b);
            tidy(25, ref d, null);
            Assert.Equal(2.5, d);
            // b starts at 7 so the test can see NaN overwrite it with 0, the byte meaning no
            // temperature, which unpacks back to NaN.
            b = 7;
            packTemperature(double.NaN, ref b, null);
            Assert.Equal(0, b);
            tidyTemperature(0, ref d, null);
            Assert.True(double.IsNaN(d));
        }

        private delegate void ModifyDouble(double input, ref byte output, IConsistentValue value);

        private delegate void TidyByte(byte input, ref double output, IConsistentValue value);

        [Fact]
        public void CommittingUMinAboveUMaxIsRefusedWithTheModuleMessageAndLeavesTheMounting()
        {
            var plugin = ModuleBlockDouble.Load<IHWModulePlugin>("DS1626");
            ModuleBlockDouble.Create(1626, 1, 4, out IConsistentNode properties);
            // InitMountingParameters builds the mounting node from the memory the plugin
            // describes, and that node carries exactly one check on UMIN.
            plugin.InitMountingParameters(plugin.GetMountingParameterMemory(properties), properties);
            IConsistentNode mounting = properties.GetNode("Mounting Parameters");
            // Edits go to a working copy and reach the mounting node only through Commit.
            var working = (IWorkingNode)mounting.CreateWorking();
            var check = Assert.Single(mounting.GetValue("UMIN").Checks);

            working.GetValue("UMIN").Value = 9.5;
            working.GetValue("UMAX").Value = 1.0;
            // UMIN 9.5 above UMAX 1 fails the check, so the committed UMIN keeps 0.0. The check
            // keeps the module message, which holds the two parameter names, the module label and
            // the failed comparison.
            Assert.False(working.Commit());
            Assert.Equal(0.0, mounting.GetValue("UMIN").Value);
            var message = Assert.IsAssignableFrom<torneTec.Common.MessageHandler.IMessage>(check.LastCheckMessage);
            Assert.Equal(3, message.MessageCode);
            Assert.Equal(213, message.MainModuleNumber);
            Assert.Equal(new object[] { "UMIN", "UMAX", "SC-SENS 4/1", "UMIN(=9.5V) <= UMAX(=1V)" }, message.Parameters);

            // Raising UMAX makes the same working values valid, so the commit goes through and
            // clears the check message.
            working.GetValue("UMAX").Value = 10.0;
            Assert.True(working.Commit());
            Assert.Equal(9.5, mounting.GetValue("UMIN").Value);
            Assert.Null(check.LastCheckMessage);
        }
    }
}
