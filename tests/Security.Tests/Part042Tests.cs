/*
 * Drives the hardware slave against an in-memory device handle and a proxy topology. The tests
 * check that configuration bytes written through the slave are read back, that a board name
 * committed in the data model reaches the device's name memory, and that a removed device is
 * reported and then blocks name writes. MemoryDeviceHandle stores module memory per position and
 * address and raises device events on demand. TopologyDouble answers ITopology calls through a
 * transparent proxy, and its Broker carries value-modified events to the slave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using Xunit;

namespace Security.Tests
{
    public class Part042Tests
    {
        /// <summary>A device whose module memory is a byte map, keyed by position, slot and address.</summary>
        internal class MemoryDeviceHandle : IDeviceHandle, IDeviceHandleEvents
        {
            /// <summary>
            /// Keys are "system;rack;unit;board;module;address" strings, with one entry per byte.
            /// </summary>
            public readonly Dictionary<string, byte> Memory = new Dictionary<string, byte>();
            /// <summary>
            /// The slave reads this default as ProcessorState.Run in the removal test.
            /// </summary>
            public int ProcessorMode = 0x08;
            public int DiagnosisCollections;

            public bool Available { get { return true; } }
            public string SerialNumber { get { return "MEM-1"; } }
            public string ComSerialNumber { get { return "MEM-1"; } }
            public int DeviceType { get { return 44; } }
            public uint ProductID { get { return 1; } }
            public object Device { get; set; }
            public uint[] ReadInventory() { return new uint[0]; }

            public void CollectDiagnosticMessages() { DiagnosisCollections++; }

            public string ReadColdFireFirmwareVersion() { return "1.0"; }

            public byte[] ReadModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, uint size)
            {
                var data = new byte[size];
                for (uint i = 0; i < size; i++)
                {
                    byte value;
                    // An address never written is absent from the map, so TryGetValue leaves value
                    // at 0 and unwritten bytes read as zero.
                    Memory.TryGetValue(Key(system, rack, unit, board, module, address + i), out value);
                    data[i] = value;
                }
                return data;
            }

            public int ReadProcessorMode() { return ProcessorMode; }

            public void ResetAllModules() { }

            public void ResetModuleWithDiagnosis(DeviceMessageValues diagnosisMessageValues) { }

            public void WriteModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, byte[] buffer)
            {
                for (uint i = 0; i < buffer.Length; i++)
                {
                    // Each byte goes to its own consecutive address and replaces any earlier value
                    // there.
                    Memory[Key(system, rack, unit, board, module, address + i)] = buffer[i];
                }
            }

            public void RaiseDiagnosis(RapidProDiagnosisEventArgs e) { OnDiagnosisMessage?.Invoke(this, e); }

            public void RaiseProcessorStateChange() { OnProcessorStateChange?.Invoke(this, EventArgs.Empty); }

            public void RaiseRemove() { OnRemoveDevice?.Invoke(this, EventArgs.Empty); }

            public event EventHandler<RapidProDiagnosisEventArgs> OnDiagnosisMessage;
            /// <summary>
            /// Handlers for info string messages are accepted but never stored or raised.
            /// </summary>
            public event EventHandler<RapidProInfoStringEventArgs> OnInfoStringMessage { add { } remove { } }
            public event EventHandler OnProcessorStateChange;
            public event EventHandler OnRemoveDevice;

            private static string Key(uint system, uint rack, uint unit, uint board, uint module, uint address)
            {
                return string.Join(";", system, rack, unit, board, module, address);
            }
        }

        /// <summary>
        /// A topology without modules: answers its data event broker, the element lists and, for
        /// any further member, the type's default (through a transparent proxy).
        /// </summary>
        internal class TopologyDouble : RealProxy
        {
            public readonly DataEventBroker Broker = new DataEventBroker();
            public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

            public TopologyDouble() : base(typeof(ITopology)) { }

            public ITopology Topology { get { return (ITopology)GetTransparentProxy(); } }

            /// <summary>
            /// Every ITopology member call arrives here as a message, and property getters come in
            /// as methods named get_ followed by the property name.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var returnType = ((MethodInfo)call.MethodBase).ReturnType;
                object result;
                if (call.MethodName == "get_DataEventBroker")
                {
                    result = Broker;
                }
                else if (!Answers.TryGetValue(call.MethodName, out result))
                {
                    // A call with no Answers entry for its method name gets an empty element list
                    // for ICollection<IHardwareObject>, a default instance for value types, and
                    // null for reference types and void.
                    result = returnType == typeof(ICollection<IHardwareObject>) ? new List<IHardwareObject>()
                        : returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                }
                // The result is returned with no out arguments, echoing the call's context back to
                // the caller.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private class NameValue : IValue
        {
            public string Name { get { return "Name"; } }
            public object Value { get; set; }
            public IHardwareDescription HardwareDescription { get; set; }
            public void SetValue(object value) { Value = value; }
        }

        [Fact]
        public void ConfigurationMemoryWrittenThroughHardwareSlaveReadsBack()
        {
            var handle = new MemoryDeviceHandle();
            var slave = new HardwareSlave(new TopologyDouble().Topology, handle);
            var position = new RapidProPosition(1, 1, 2, 1, 3, new uint[] { 3 }, 0, 1, 0, "SC");

            // Three bytes are written at 0x18 for this position.
            slave.WriteHardware(position, 3, 0x18, new byte[] { 0x11, 0x22, 0x33 });

            Assert.Equal(new byte[] { 0x11, 0x22, 0x33 }, slave.ReadHardware(position, 3, 0x18, 3));
            // Reading from one byte earlier, at 0x17, returns the never-written 0x00 followed by
            // the first written byte 0x11.
            Assert.Equal(new byte[] { 0x00, 0x11 }, slave.ReadHardware(position, 3, 0x17, 2));
        }

        [Fact]
        public void ABoardNameCommittedInTheDataModelIsWrittenToItsNameMemory()
        {
            var manager = new CorePlatformManager(true);
            var board = (torneTec.HostCoreServer.HWSystem.Frame.Builder.Board)Part075Tests.StandInTopology(manager).GetElements("Board").Single(b => b.Name == "IOBoard");
            var general = (IWorkingNode)board.Properties.GetNode("General").CreateWorking();

            general.GetValue("Name").Value = "Rack unit 2";
            // Committing the working node is what is expected to write the name, which the test
            // then reads as 64 bytes from address 0x1000 of the manager's first device.
            Assert.True(general.Commit());

            byte[] name = manager.DeviceList.First().ReadModHWC(1, 1, 2, 1, 0, 0x1000, 64);
            // The name is decoded as UTF-8, and the trailing zero bytes of the 64-byte area are
            // trimmed before comparing.
            Assert.Equal("Rack unit 2", System.Text.Encoding.UTF8.GetString(name).TrimEnd('\0'));
            manager.Disconnect();
        }

        [Fact]
        public void RemovedDeviceIsReportedAndDeniesFurtherNameWrites()
        {
            var handle = new MemoryDeviceHandle();
            var topology = new TopologyDouble();
            var slave = new HardwareSlave(topology.Topology, handle);
            bool removed = false;
            slave.OnRemoveDevice += (s, e) => removed = true;

            // The handle's mode value 0x08 is read as Run.
            Assert.Equal(torneTec.HostCoreServer.HWSystem.RapidProPlugin.ProcessorState.Run, slave.ReadProcessorMode());
            // The removal is raised before the name change, so the later write is expected to be
            // refused.
            handle.RaiseRemove();
            topology.Broker.OnValuesModified(new ValuesModifiedEventArgs(new IValue[]
            {
                new NameValue { Value = "Ch1", HardwareDescription = new NameMemory(2, 0x1000) },
            }));

            Assert.True(removed);
            Assert.True(slave.HardwareAccessDenied);
            // An empty map shows that no byte of the denied name write reached device memory.
            Assert.Empty(handle.Memory);
        }
    }
}
