/*
 * Tests DiagnosisHandler, which turns diagnosis messages from a RapidPro device into entries on
 * helpers held per module. Double is a RealProxy that fakes any interface by answering members by
 * name. Module uses Double to build the module SC1 with four channels, and its config data holds a
 * Diagnose flag for each channel. Start wires a topology double, a HardwareSlave over a device
 * handle, and the module into a new handler. Two tests use the device that HWAccess or
 * CorePlatformManager finds and switch it between run and idle mode. The others raise messages on
 * a memory handle and check how entries are added, acknowledged, removed and reset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.DataStorage;
using torneTec.HostCoreServer.HWSystem.Diagnose;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using Xunit;
using IHWModule = torneTec.HostCoreServer.HWSystem.Frame.IHWModule;
using IModuleChannel = torneTec.HostCoreServer.HWSystem.Frame.IModuleChannel;

namespace Security.Tests
{
    public class Part061Tests
    {
        /// <summary>
        /// Format pattern for a channel's Diagnose value, where {0} is the channel number. It
        /// matches the node names that Module builds.
        /// </summary>
        private const string DiagnosePath = @"Channel {0}\Configuration\GlobalConfiguration\Diagnose";

        /// <summary>An object of any interface that answers each member by name; other members give the default.</summary>
        private class Double : RealProxy, IRemotingTypeInfo
        {
            /// <summary>
            /// Answers are keyed by method name, so overloads share one answer, and property
            /// getters are looked up as get_Name.
            /// </summary>
            private readonly Dictionary<string, Func<object[], object>> answers = new Dictionary<string, Func<object[], object>>();

            public Double(Type type) : base(type) { }

            public Double Answer(string member, Func<object[], object> answer) { answers[member] = answer; return this; }

            public Double Answer(string member, object value) { return Answer(member, args => value); }

            /// <summary>
            /// Casts the transparent proxy to T. CanCastTo lets this succeed for any interface.
            /// </summary>
            public T As<T>() { return (T)GetTransparentProxy(); }

            /// <summary>
            /// Looks up the answer by method name and passes it the call's arguments. An answer may
            /// write into args, which go back to the caller as out values, and TryGetValue in
            /// Module relies on this. When there is no answer, Equals compares the proxy by
            /// reference and GetHashCode uses this object's identity hash. A value-type return gets
            /// its default, such as 0 or false, and any other return gets null.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var returnType = ((MethodInfo)call.MethodBase).ReturnType;
                object[] args = call.Args;
                Func<object[], object> answer;
                object result = answers.TryGetValue(call.MethodName, out answer) ? answer(args)
                    : call.MethodName == "Equals" ? ReferenceEquals(args[0], GetTransparentProxy())
                    : call.MethodName == "GetHashCode" ? System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this)
                    : returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                // The args and their count are handed back so that out and ref parameters reach
                // the caller.
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }

            public string TypeName { get; set; }

            /// <summary>
            /// Allows a cast to any interface, so a proxy can be seen through interfaces other than
            /// the type it was built for. A cast to a class fails.
            /// </summary>
            public bool CanCastTo(Type fromType, object o) { return fromType.IsInterface; }
        }

        /// <summary>An SC module at layer 2, slots 3 and 4, with two channels per slot and a Diagnose value per channel.</summary>
        private class Module
        {
            /// <summary>
            /// The tree is Module / Channel n / Configuration / GlobalConfiguration / Diagnose, and
            /// DiagnosePath addresses its leaf.
            /// </summary>
            public readonly ConsistentNode Data = new ConsistentNode("Module");
            public readonly IHWModule Object;
            public readonly List<IHWChannel> Channels = new List<IHWChannel>();
            /// <summary>
            /// Set after construction, because the handler is built from a topology that must
            /// already list this module. The DiagnoseHelper answer reads the field on each call.
            /// </summary>
            public IDiagnosisHandler Handler;

            public Module(ITopology topology, string moduleType)
            {
                var configChannels = new List<IModuleChannel>();
                // Channels 1 to 4. RelativeSlot is (no - 1) / 2, which gives 0 for channels 1 and
                // 2 and 1 for channels 3 and 4, so there are two channels per slot.
                for (uint no = 1; no <= 4; no++)
                {
                    uint channelNo = no;
                    var channel = new ConsistentNode("Channel " + no);
                    var configuration = new ConsistentNode("Configuration");
                    var global = new ConsistentNode("GlobalConfiguration");
                    // Every channel starts with Diagnose on.
                    global.Add(new ConsistentValue("Diagnose", true));
                    configuration.Add(global);
                    channel.Add(configuration);
                    Data.Add(channel);
                    Channels.Add(new Double(typeof(IHWChannel)).Answer("get_ChannelNo", no).Answer("get_RelativeSlot", (no - 1) / 2).As<IHWChannel>());
                    configChannels.Add(new Double(typeof(IModuleChannel)).Answer("get_ChannelNo", no).As<IModuleChannel>());
                }
                // TryGetValue looks the path up in Data, writes an IValue double or null into
                // args[1], and returns whether the path was found. The proxy hands args[1] back as
                // the out value.
                IDataModelNode configData = new Double(typeof(IDataModelNode))
                    .Answer("get_ConsistentNode", Data)
                    .Answer("TryGetValue", args =>
                    {
                        IConsistentValue value;
                        Data.TryGetValue((string)args[0], out value);
                        args[1] = value == null ? null : new Double(typeof(IValue)).Answer("get_Value", a => value.Value).As<IValue>();
                        return value != null;
                    }).As<IDataModelNode>();
                IModuleConfiguration config = new Double(typeof(IModuleConfiguration))
                    .Answer("get_ConfigData", configData).Answer("get_Channels", configChannels).As<IModuleConfiguration>();
                // The module type passed in is the value the tests vary between SC, PS and MC. The
                // slot list 3 and 4 matches the two slots the channels are spread over.
                var position = new RapidProPosition(1, 1, 2, 1, 3, new uint[] { 3, 4 }, 2211, 1, 0, moduleType);
                // ConfigElement and ExistingBlock both answer the same configuration double.
                Object = new Double(typeof(IHWModule))
                    .Answer("get_Name", "SC1").Answer("get_ModulePosition", (torneTec.HostCoreServer.HWSystem.ModulePosition)position)
                    .Answer("get_Channels", Channels).Answer("get_ConfigElement", config).Answer("get_ExistingBlock", config)
                    .Answer("get_HWTopology", topology)
                    .Answer("get_DiagnoseHelper", args => Handler.GetModuleHandler(Object)).As<IHWModule>();
            }

            /// <summary>
            /// Reaches the channel's Diagnose value by its path in Data and sets it through
            /// IConsistentValueInternal.
            /// </summary>
            public void SetDiagnose(uint channelNo, bool enabled)
            {
                ((IConsistentValueInternal)Data.GetValue(string.Format(DiagnosePath, channelNo))).SetValue(enabled);
            }
        }

        /// <summary>
        /// Builds a device message. In these tests errorCodeLow 4 raises an entry and 5
        /// acknowledges it. The array ends with the slot, the error code and a channel flag, where
        /// 0x01, 0x02 and 0x04 pick channels 1, 2 and 3 and 0x00 addresses the module itself.
        /// </summary>
        private static RapidProDiagnosisEventArgs Message(uint errorCodeLow, uint slot, uint errorCode, uint channelFlag)
        {
            return new RapidProDiagnosisEventArgs(new DeviceMessageValues(errorCodeLow, 0, 100 + errorCodeLow),
                new uint[] { 1, 1, 2, 1, slot, errorCode, channelFlag });
        }

        /// <summary>A diagnosis handler on a memory device (042's test handle) through the RapidPro hardware access.</summary>
        private static DiagnosisHandler Start(Part042Tests.MemoryDeviceHandle handle, string moduleType, out Module module)
        {
            var topology = new Part042Tests.TopologyDouble();
            // The handle is reached through a HardwareSlave that serves as the topology's hardware
            // access.
            topology.Answers["get_HardwareAccess"] = new HardwareSlave(topology.Topology, handle);
            module = new Module(topology.Topology, moduleType);
            // GetElements lists only this module, so the handler built next sees it as the single
            // element.
            topology.Answers["GetElements"] = new List<IHardwareObject> { module.Object };
            var handler = new DiagnosisHandler(topology.Topology);
            module.Handler = handler;
            return handler;
        }

        [Fact]
        public void DeviceDiagnosisReachesTheModuleWhileRunningAndIsClearedWhenTheProcessorGoesIdle()
        {
            // the hardware access (011) that the platform manager (030) creates finds the stand-in device
            var devices = new List<IDeviceHandle>();
            // HWAccess adds found devices to the list. The loop waits up to 10 seconds for the
            // first one.
            var access = new HWAccess(devices, null);
            Stopwatch watch = Stopwatch.StartNew();
            while (devices.Count == 0 && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(50);
            }
            // Single fails the test if no device or several devices were found.
            var device = (DeviceHandle)devices.Single();
            // The device is put in run mode before any message is raised.
            device.EnterRunMode();
            try
            {
                var topology = new Part042Tests.TopologyDouble();
                topology.Answers["get_HardwareAccess"] = new HardwareSlave(topology.Topology, device);
                var module = new Module(topology.Topology, "SC");
                topology.Answers["GetElements"] = new List<IHardwareObject> { module.Object };
                var handler = new DiagnosisHandler(topology.Topology);
                module.Handler = handler;
                IDiagnosisHelper helper = handler.GetModuleHandler(module.Object);
                var senders = new List<object>();
                helper.HWDiagnosis += (sender, e) => senders.Add(sender);

                // error 5, triggered, channel 2 of the module's second slot (slot 4), as the device sends it
                device.raise_OnDiagnosisMessage(device, Message(4, 4, 5, 0x02));

                IDiagnosticEntry entry = Assert.Single(helper.GetDiagnosticEntries(10));
                Assert.Equal(4u, entry.Slot);
                Assert.Equal("Channel 2 of module SC1 at slot 4 on layer 2: Unknown Diagnosis", entry.Message);
                // The event's sender is the channel object Channels[1], which is channel 2, and
                // not the module.
                Assert.Same(module.Channels[1], senders[0]);
                Assert.Empty(helper.GetDiagnosticEntries(2));

                // monitoring off: the processor goes idle and the device reports the state change
                device.EnterIdleMode();
                // The state change is raised by hand, after which the entries are gone.
                device.raise_OnProcessorStateChange(device, EventArgs.Empty);
                Assert.Empty(helper.GetDiagnosticEntries(10));
            }
            finally
            {
                // Idle mode and Dispose run even when an assert fails, so the device is not left
                // running.
                device.EnterIdleMode();
                access.Dispose();
            }
        }

        [Fact]
        public void TheDeviceOfThePlatformManagerGetsTheRapidProHandlerThatHearsMonitoringGoOnAndOff()
        {
            var manager = new CorePlatformManager();
            // After startup the loop waits, for up to 10 seconds, until a device exists and its
            // Device is set.
            manager.CompleteStartup();
            Stopwatch watch = Stopwatch.StartNew();
            while ((manager.DeviceList.Count == 0 || manager.DeviceList.First().Device == null) && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(50);
            }
            var device = (DeviceHandle)manager.DeviceList.Single();
            try
            {
                // the device type 44 plugin (027) gave the topology the handler of its system, which hands out the helpers
                var topology = (torneTec.HostCoreServer.HWSystem.Frame.Builder.Topology)device.Device;
                var handler = Assert.IsType<DiagnosisHandler>(topology.DiagnosisHandler);
                IHardwareObject mc = topology.GetElements("MC").First();
                // The module's DiagnoseHelper is the same object the handler hands out for it.
                Assert.Same(handler.GetModuleHandler(mc), mc.DiagnoseHelper);

                // monitoring on (run) and off (idle): the device's polling reports each change through the hardware access
                var access = (IDeviceAccess)topology.HardwareAccess;
                int changes = 0;
                access.OnProcessorStateChange += (sender, e) => Interlocked.Increment(ref changes);
                device.EnterRunMode();
                while (changes == 0 && watch.ElapsedMilliseconds < 20000) Thread.Sleep(50);
                Assert.Equal(torneTec.HostCoreServer.HWSystem.RapidProPlugin.ProcessorState.Run, access.ReadProcessorMode());
                device.EnterIdleMode();
                while (changes == 1 && watch.ElapsedMilliseconds < 20000) Thread.Sleep(50);
                // Exactly two changes, run and then idle, and idle reads back as Init.
                Assert.Equal(2, changes);
                Assert.Equal(torneTec.HostCoreServer.HWSystem.RapidProPlugin.ProcessorState.Init, access.ReadProcessorMode());
            }
            finally
            {
                device.EnterIdleMode();
                manager.Disconnect();
            }
        }

        [Fact]
        public void CollectsOnlyWhileRunningOrPausedAndPassesOverModulesThatAreNeitherPsNorSc()
        {
            // In this test ProcessorMode 0x01 stands for idle, where no collection is started and
            // a raised message adds nothing.
            var idle = new Part042Tests.MemoryDeviceHandle { ProcessorMode = 0x01 };
            Module module;
            DiagnosisHandler handler = Start(idle, "MC", out module);
            Assert.Equal(0, idle.DiagnosisCollections);

            idle.RaiseDiagnosis(Message(4, 3, 5, 0x01));
            Assert.Empty(handler.GetModuleHandler(module.Object).GetDiagnosticEntries(1));

            var paused = new Part042Tests.MemoryDeviceHandle { ProcessorMode = 0x02 };
            // A PS module on a paused handle starts one collection.
            Start(paused, "PS", out module);
            Assert.Equal(1, paused.DiagnosisCollections);
        }

        [Fact]
        public void AcknowledgeKeepsTheEntryWhileDiagnosisIsOnAndRemovesItWhenOff()
        {
            var handle = new Part042Tests.MemoryDeviceHandle();
            Module module;
            IDiagnosisHelper helper = Start(handle, "SC", out module).GetModuleHandler(module.Object);

            // Raising and then acknowledging on channel 1 leaves one entry in the Acknowledged
            // state, with its message prefixed.
            handle.RaiseDiagnosis(Message(4, 3, 5, 0x01));
            handle.RaiseDiagnosis(Message(5, 3, 5, 0x01));
            IDiagnosticEntry entry = Assert.Single(helper.GetDiagnosticEntries(1));
            Assert.Equal(DiagnosticTriggerStatus.Acknowledged, entry.State);
            Assert.StartsWith("Acknowledged: Channel 1 of module SC1", entry.Message);

            // With channel 2's Diagnose off, a raise followed by an acknowledge leaves no entry
            // for channel 2, while channel 1's entry stays.
            module.SetDiagnose(2, false);
            handle.RaiseDiagnosis(Message(4, 3, 6, 0x02));
            handle.RaiseDiagnosis(Message(5, 3, 6, 0x02));
            Assert.Empty(helper.GetDiagnosticEntries(2));
            Assert.Single(helper.GetDiagnosticEntries(1));
        }

        [Fact]
        public void SwitchingAChannelsDiagnosisOffRemovesOnlyItsAcknowledgedEntries()
        {
            var handle = new Part042Tests.MemoryDeviceHandle();
            Module module;
            IDiagnosisHelper helper = Start(handle, "SC", out module).GetModuleHandler(module.Object);
            var fired = new List<object>();
            helper.HWDiagnosis += (sender, e) => fired.Add(sender);

            // Error 5 is raised and acknowledged and error 7 is only raised, both on channel 3.
            // The list is cleared so that only later events count.
            handle.RaiseDiagnosis(Message(4, 3, 5, 0x04));
            handle.RaiseDiagnosis(Message(5, 3, 5, 0x04));
            handle.RaiseDiagnosis(Message(4, 3, 7, 0x04));
            fired.Clear();

            // Diagnose is already on, so setting it to true again removes nothing.
            module.SetDiagnose(3, true);
            Assert.Equal(2, helper.GetDiagnosticEntries(3).Count);

            // Turning Diagnose off removes the acknowledged error 5 entry and keeps error 7.
            // HWDiagnosis fires once, with channel 3 as sender.
            module.SetDiagnose(3, false);
            IDiagnosticEntry left = Assert.Single(helper.GetDiagnosticEntries(3));
            Assert.Equal(7u, left.ErrorCode);
            Assert.Same(module.Channels[2], Assert.Single(fired));
        }

        [Fact]
        public void AnAcknowledgeWithoutItsEntryIsPassedOverWhileSomeoneListens()
        {
            var handle = new Part042Tests.MemoryDeviceHandle();
            Module module;
            IDiagnosisHelper helper = Start(handle, "SC", out module).GetModuleHandler(module.Object);
            var fired = new List<object>();
            helper.HWDiagnosis += (sender, e) => fired.Add(sender);

            // An acknowledge of error 5 with no raised entry adds nothing and fires nothing, even
            // with a listener attached.
            handle.RaiseDiagnosis(Message(5, 3, 5, 0x01));

            Assert.Empty(fired);
            Assert.Empty(helper.GetDiagnosticEntries(1));
        }

        [Fact]
        public void ResetSendsOneResetAndTheAcknowledgeOfAResettingEntryRemovesIt()
        {
            var handle = new ResettingHandle();
            Module module;
            IDiagnosisHelper helper = Start(handle, "SC", out module).GetModuleHandler(module.Object);

            // These are entries for the module itself (flag 0): error 5 is raised and
            // acknowledged, while errors 1 and 2 are only raised.
            handle.RaiseDiagnosis(Message(4, 3, 5, 0x00));
            handle.RaiseDiagnosis(Message(5, 3, 5, 0x00));
            handle.RaiseDiagnosis(Message(4, 3, 1, 0x00));
            handle.RaiseDiagnosis(Message(4, 3, 2, 0x00));

            // One reset with errorCodeLow 4 is sent and the acknowledged entry goes away, which
            // leaves errors 1 and 2, in that order.
            helper.ResetModule();

            Assert.Equal(new uint[] { 4 }, handle.Resets.Select(v => v.ErrorCodeLow).ToArray());
            Assert.Equal(new uint[] { 1, 2 }, helper.GetDiagnosticEntries(0).Select(e => e.ErrorCode).ToArray());
            Assert.Equal("Module SC1 at slot 3 on layer 2: Shutdown", helper.GetDiagnosticEntries(0).First().Message);

            // The acknowledge of error 1 removes that entry at once.
            handle.RaiseDiagnosis(Message(5, 3, 1, 0x00));
            Assert.Equal(new uint[] { 2 }, helper.GetDiagnosticEntries(0).Select(e => e.ErrorCode).ToArray());
        }

        [Fact]
        public void ObjectsThatAreNoModulesGetNoDiagnosis()
        {
            var handle = new Part042Tests.MemoryDeviceHandle();
            Module module;
            DiagnosisHandler handler = Start(handle, "SC", out module);
            // A bare topology double is not a module. Every such object gets one shared helper,
            // which reports that diagnosis is not possible and holds no entries.
            IDiagnosisHelper helper = handler.GetModuleHandler(new Part042Tests.TopologyDouble().Topology);

            Assert.Same(helper, handler.GetModuleHandler(new Part042Tests.TopologyDouble().Topology));
            Assert.False(helper.GetDiagInfo(1).DiagnosePossible);
            Assert.True(helper.GetDiagInfo(1).Prio2Disabled);
            Assert.Empty(helper.GetDiagnosticEntries(0));
            // A real module also gets the same helper on every lookup.
            Assert.Same(handler.GetModuleHandler(module.Object), handler.GetModuleHandler(module.Object));
        }

        /// <summary>
        /// Re-implementing IDeviceHandle maps the interface's ResetModuleWithDiagnosis to the new
        /// method here, so reset calls are recorded instead of reaching the base.
        /// </summary>
        private class ResettingHandle : Part042Tests.MemoryDeviceHandle, IDeviceHandle
        {
            public readonly List<DeviceMessageValues> Resets = new List<DeviceMessageValues>();

            public new void ResetModuleWithDiagnosis(DeviceMessageValues values) { Resets.Add(values); }
        }
    }
}
