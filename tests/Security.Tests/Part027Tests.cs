/*
 * Checks how DeviceType_44 reads the inventory of a device handle and how CorePlatformManager
 * builds a device's topology. A scripted handle counts its inventory reads and throws on the first
 * Failures of them. That lets the tests see how many attempts the constructor makes, which error
 * escapes and whether Device gets set. The last test polls a CorePlatformManager until its one
 * device has a Device, then walks the topology's racks, boards, modules and connectors by kind.
 */
using System;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xunit;

namespace Security.Tests
{
    public class Part027Tests
    {
        /// <summary>
        /// Device handle whose answers come from its public fields. Only ReadInventory has
        /// behaviour; every other member returns a constant or does nothing.
        /// </summary>
        private class InventoryHandle : IDeviceHandle
        {
            /// <summary>
            /// ReadProcessorMode returns this as is. The tests use 0x0108 for application mode and
            /// 0x01 for a mode in which the inventory is read.
            /// </summary>
            public int ProcessorMode;
            /// <summary>
            /// Number of leading ReadInventory calls that throw. 10 is more than the retries allow,
            /// so every attempt fails.
            /// </summary>
            public int Failures;
            public uint[] Inventory;
            /// <summary>
            /// Counts every ReadInventory call, failed or not, so a test can assert the number of
            /// attempts.
            /// </summary>
            public int Reads;

            /// <summary>
            /// Empty accessors drop every subscription, so none of these events can reach the code
            /// under test.
            /// </summary>
            public event EventHandler OnRemoveDevice { add { } remove { } }
            public event EventHandler OnProcessorStateChange { add { } remove { } }
            public event EventHandler<RapidProDiagnosisEventArgs> OnDiagnosisMessage { add { } remove { } }
            public event EventHandler<RapidProInfoStringEventArgs> OnInfoStringMessage { add { } remove { } }

            public bool Available { get { return true; } }
            public string SerialNumber { get { return "1"; } }
            public string ComSerialNumber { get { return "1"; } }
            public int DeviceType { get { return 44; } }
            public uint ProductID { get { return 1; } }
            public object Device { get; set; }

            public uint[] ReadInventory()
            {
                // Reads is raised before the compare, so call n fails while n <= Failures. With
                // Failures 2, calls 1 and 2 throw and call 3 returns Inventory, leaving Reads at
                // 3.
                if (++Reads <= Failures)
                {
                    // The attempt number in the message lets a test tell which attempt's exception
                    // was rethrown.
                    throw new InvalidOperationException("inventory read " + Reads);
                }
                return Inventory;
            }

            public int ReadProcessorMode() { return ProcessorMode; }
            public void CollectDiagnosticMessages() { }
            public string ReadColdFireFirmwareVersion() { return "1.0"; }
            public void ResetAllModules() { }
            public void ResetModuleWithDiagnosis(DeviceMessageValues diagnosisMessageValues) { }
            /// <summary>
            /// Returns a zero-filled buffer of the requested size; WriteModHWC below drops its
            /// data.
            /// </summary>
            public byte[] ReadModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, uint size) { return new byte[size]; }
            public void WriteModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, byte[] buffer) { }
        }

        [Fact]
        public void InApplicationModeTheInventoryIsNeverRead()
        {
            // only the low byte is the processor state: 0x0108 is App
            InventoryHandle handle = new InventoryHandle { ProcessorMode = 0x0108, Failures = 10 };

            // Both the constructor and PostInit run before the asserts, so neither may read the
            // inventory in this mode.
            new DeviceType_44(handle, null).PostInit();

            Assert.Equal(0, handle.Reads);
            Assert.Null(handle.Device);
        }

        [Fact]
        public void FailedInventoryReadsAreRetriedAndTheLastErrorIsRethrown()
        {
            InventoryHandle handle = new InventoryHandle { ProcessorMode = 0x01, Failures = 10 };

            // The constructor itself reads the inventory. With every read failing, it gives up
            // after four attempts and lets the fourth exception out.
            InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => new DeviceType_44(handle, null));

            Assert.Equal(4, handle.Reads);
            Assert.Equal("inventory read 4", e.Message);
            Assert.Null(handle.Device);
        }

        [Fact]
        public void AReadAfterTwoFailuresEndsTheRetriesAndNoInventoryLeavesTheDeviceUnset()
        {
            // The third read succeeds but returns null, so the retries stop with nothing to store
            // in Device.
            InventoryHandle handle = new InventoryHandle { ProcessorMode = 0x01, Failures = 2, Inventory = null };

            new DeviceType_44(handle, null);

            Assert.Equal(3, handle.Reads);
            Assert.Null(handle.Device);
        }

        [Fact]
        public void ThePlatformManagerBuildsTheTopologyOfTheStandInDevice()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            Stopwatch watch = Stopwatch.StartNew();
            // Discovery runs in the background, so the test polls every 50 ms until a device
            // exists and has its Device set. After ten seconds it gives up and leaves the asserts
            // below to fail.
            while ((manager.DeviceList.Count == 0 || manager.DeviceList.First().Device == null) && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(50);
            }

            // Assert.Single also fails if discovery found more than one device.
            ITopology topology = Assert.IsAssignableFrom<ITopology>(Assert.Single(manager.DeviceList).Device);
            Assert.Equal("RapidPro", topology.DeviceName);
            IHardwareObject rack = Assert.Single(topology.GetElements("Rack"));
            Assert.Same(topology, rack.Parent);
            // Boards come back in this order, which is not sorted by number.
            Assert.Equal(new uint[] { 1401, 1621, 1601, 1651 }, topology.GetElements("Board").Select(b => b.DSNumber));
            // The IO board is found by name and then fetched again as an IBoard by its module
            // position, so both lookups must lead to the same board.
            IBoard io = topology.GetBoard(topology.GetElements("Board").First(b => b.Name == "IOBoard").ModulePosition);
            Assert.Same(rack, io.Parent);
            // The IO board carries exactly one connector, in slot 1.
            Assert.Equal(new uint[] { 1 }, io.Connectors.Select(c => c.ModulePosition.Slot));
            Assert.All(io.Connectors, c => Assert.Equal(1672u, c.DSNumber));
            // the processor modules DS1603 on the processor board, DS1602 on the control board
            Assert.Equal(new[] { "1603 ProcessorBoard", "1602 ControlBoard" }, topology.GetElements("MC").Select(mc => mc.DSNumber + " " + ((IHardwareObject)mc.Parent).Name));
            Assert.Equal(new uint[] { 1626, 1631, 1635, 1638, 1615 }, topology.GetElements("SC").Select(m => m.DSNumber));
            Assert.Equal(1662u, Assert.Single(topology.GetElements("PS")).DSNumber);
            // Connectors of all boards are listed together in topology order.
            Assert.Equal(new uint[] { 1693, 1672, 1671, 1673 }, topology.GetElements("CON").Select(c => c.DSNumber));
            Assert.Single(topology.GetElements("COM"));
        }
    }
}
