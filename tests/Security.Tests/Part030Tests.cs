/*
 * Checks device discovery by CorePlatformManager, both built directly and created as a core
 * component. The first test waits for the discovered device, looks it up by serial number and
 * round-trips module memory through it. The second creates the manager through the component
 * registry. It checks that the device list is empty before CompleteStartup, filled after it and
 * cleared again by Disconnect.
 */
using System.Diagnostics;
using System.Threading;
using torneTec.HostCoreServer;
using Xunit;

namespace Security.Tests
{
    public class Part030Tests
    {
        [Fact]
        public void DiscoversTheStandInDeviceAndKnowsNoOtherSerial()
        {
            CorePlatformManager manager = new CorePlatformManager(true);
            int announced = 0;
            // Counts OnNewDevice events from any thread; the count is not asserted.
            manager.OnNewDevice += (sender, e) => Interlocked.Increment(ref announced);

            Stopwatch watch = Stopwatch.StartNew();
            while (manager.DeviceList.Count == 0 && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(50);
            }

            IDeviceHandle device = Assert.Single(manager.DeviceList);
            Assert.Equal(44, device.DeviceType);
            Assert.Equal("HACC-0001", device.ComSerialNumber);
            Assert.True(device.Available);
            Assert.Same(device, manager.RequestDeviceHandle(device.SerialNumber));
            // A serial that no discovered device has yields null, not an exception.
            Assert.Null(manager.RequestDeviceHandle("1"));

            // the device's module memory reads back what was written, across the 20 byte chunks
            byte[] data = new byte[45];
            // Values 1 to 45 are nonzero and distinct, so a read returning zeros or a misplaced
            // chunk would differ. The 45 bytes span two full 20-byte chunks and one of 5.
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (byte)(i + 1);
            }
            device.WriteModHWC(0, 0, 0, 1, 2, 100, data);
            Assert.Equal(data, device.ReadModHWC(0, 0, 0, 1, 2, 100, 45));
        }

        [Fact]
        public void TheCoreCreatesItAsHardwarePeripheryManagerThatFindsTheDeviceAtStartUpAndClosesItAtShutDown()
        {
            ICoreManagement core = new CoreManagement();
            ((IComponentsManagement)core.Components).Create("torneTec.HostCoreServer.CorePlatformManager, 030_torneTecHostCoreServer");
            // The created manager registers itself under the name HardwarePeripheryManager.
            IPlatformManager manager = (IPlatformManager)core.Components.Item("HardwarePeripheryManager");
            Assert.Same(core, ((ICoreComponent)manager).Parent);
            // No discovery has taken place before CompleteStartup.
            Assert.Empty(manager.DeviceList);

            ((ICoreComponentInitialize)manager).CompleteStartup();
            Stopwatch watch = Stopwatch.StartNew();
            while (manager.DeviceList.Count == 0 && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(50);
            }
            IDeviceHandle device = Assert.Single(manager.DeviceList);

            ((ICoreComponentFinalize)manager).Disconnect();
            Assert.Empty(manager.DeviceList);
            // After Disconnect, the serial found before resolves to nothing.
            Assert.Null(manager.RequestDeviceHandle(device.SerialNumber));
        }
    }
}
