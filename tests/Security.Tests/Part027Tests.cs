using System;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem.Plugin;
using Xunit;

namespace Security.Tests
{
    public class Part027Tests
    {
        private class InventoryHandle : IDeviceHandle
        {
            public int ProcessorMode;
            public int Failures;
            public uint[] Inventory;
            public int Reads;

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
                if (++Reads <= Failures)
                {
                    throw new InvalidOperationException("inventory read " + Reads);
                }
                return Inventory;
            }

            public int ReadProcessorMode() { return ProcessorMode; }
            public void CollectDiagnosticMessages() { }
            public string ReadColdFireFirmwareVersion() { return "1.0"; }
            public void ResetAllModules() { }
            public void ResetModuleWithDiagnosis(DeviceMessageValues diagnosisMessageValues) { }
            public byte[] ReadModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, uint size) { return new byte[size]; }
            public void WriteModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, byte[] buffer) { }
        }

        [Fact]
        public void InApplicationModeTheInventoryIsNeverRead()
        {
            // only the low byte is the processor state: 0x0108 is App
            InventoryHandle handle = new InventoryHandle { ProcessorMode = 0x0108, Failures = 10 };

            new DeviceType_44(handle, null).PostInit();

            Assert.Equal(0, handle.Reads);
            Assert.Null(handle.Device);
        }

        [Fact]
        public void FailedInventoryReadsAreRetriedAndTheLastErrorIsRethrown()
        {
            InventoryHandle handle = new InventoryHandle { ProcessorMode = 0x01, Failures = 10 };

            InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => new DeviceType_44(handle, null));

            Assert.Equal(4, handle.Reads);
            Assert.Equal("inventory read 4", e.Message);
            Assert.Null(handle.Device);
        }

        [Fact]
        public void AReadAfterTwoFailuresEndsTheRetriesAndNoInventoryLeavesTheDeviceUnset()
        {
            InventoryHandle handle = new InventoryHandle { ProcessorMode = 0x01, Failures = 2, Inventory = null };

            new DeviceType_44(handle, null);

            Assert.Equal(3, handle.Reads);
            Assert.Null(handle.Device);
        }
    }
}
