/*
 * Checks wrapper types on their own, without any device or server. It covers parsing and composing
 * inventory addresses, printing, equality and ordering of device infos, a call with a time limit,
 * asynchronous invocation with an error callback, and binary serialization of a device access
 * exception.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using torneTec.HostCoreServer.FeatureClientWrapper;
using torneTec.HostCoreServer.FeatureClientWrapper.Constants;
using Xunit;

namespace Security.Tests
{
    public class Part078Tests
    {
        [Fact]
        public void InventoryAddressesParseAndCompose()
        {
            // The string converts implicitly into an address. Count is the number of segments and
            // CurrentLeaf is the last one, here index 2.
            InventoryAddress parsed = "CN[1]/CPU[2]";
            Assert.Equal("CN[1]/CPU[2]", parsed.ToString());
            Assert.Equal(2, parsed.Count);
            Assert.Equal(2u, parsed.CurrentLeaf.Index);

            // The "/" operator composes sections, and a section used without an index prints as
            // [1].
            InventoryAddress composed = InventorySection.CPU / InventorySection.NAME;
            Assert.Equal("CPU[1]/NAME[1]", composed.ToString());
            Assert.True(composed.StartsWith(InventorySection.CPU[1]));
            // A segment without an index parses as [1], so this address equals the composed one.
            Assert.Equal(composed, (InventoryAddress)"CPU/NAME[1]");
            // No category manager is loaded here, so categories carry id 0.
            Assert.Equal(0u, InventorySection.CPU.CategoryId);
        }

        [Fact]
        public void InventorySegmentWithTextIndexIsRefused()
        {
            // A non-numeric index fails during the implicit conversion itself.
            Assert.Throws<FormatException>(() => { InventoryAddress a = "CN[x]"; });
        }

        [Fact]
        public void DeviceInfosPrintSortAndCompare()
        {
            var link = new HimIpv4Info(0x0100A8C0, 42);
            // The address value prints lowest byte first, with three digits each: C0=192, A8=168,
            // 00, 01.
            Assert.Equal("Ipv4 - IP:192.168.000.001 SN:42", link.ToString());
            Assert.Equal(link, new HimIpv4Info(0x0100A8C0, 42));
            Assert.NotEqual(link, new HimIpv4Info(0x0200A8C0, 42));

            var a = new HimDeviceInfo("sys", "board", 1006, 7, 1, 0, link);
            var b = new HimDeviceInfo("sys", "board", 1006, 9, 1, 0, link);
            // This info has a different link and still equals a, so equality does not depend on
            // the link info.
            var sameAsA = new HimDeviceInfo("sys", "board", 1006, 7, 1, 0, new HimIpv4Info(1, 1));
            // a and b differ only in the fourth constructor argument, 7 against 9, and that orders
            // a first.
            Assert.True(a.CompareTo(b) < 0);
            Assert.Equal(a, sameAsA);
            // Comparing with an object that is not a device info gives -1.
            Assert.Equal(-1, a.CompareTo("other"));
        }

        [Fact]
        public void TimeoutCallReturnsValueOrReportsTimeout()
        {
            // The 100 ms limit runs out long before the 2 s sleep ends, so Timeout is set and
            // ReturnValue stays null.
            var slow = TimeoutCall<int>.Invoke(100, args => { Thread.Sleep(2000); return 1; });
            Assert.True(slow.Timeout);
            Assert.Null(slow.ReturnValue);

            // Arguments after the delegate reach it as an array: 6 + 1 = 7.
            var quick = TimeoutCall<int>.Invoke(TimeSpan.FromSeconds(5), args => (int)args[0] + 1, 6);
            Assert.False(quick.Timeout);
            Assert.Equal(7, quick.ReturnValue);
        }

        [Fact]
        public void AsyncInvokeHandsTheThrownExceptionToTheHandler()
        {
            Exception caught = null;
            var done = new ManualResetEvent(false);
            Action<string> fail = text => { throw new InvalidOperationException(text); };
            // The exception is thrown away from the test thread, so the test waits up to 5 s for
            // the handler to signal the event.
            DelegateCaller.AsyncInvoke(fail, ex => { caught = ex; done.Set(); }, "boom");
            Assert.True(done.WaitOne(5000));
            Assert.IsType<InvalidOperationException>(caught);
            Assert.Equal("boom", caught.Message);
        }

        [Fact]
        public void DeviceAccessExceptionKeepsCodeAndModuleThroughSerialization()
        {
            var stream = new MemoryStream();
            var formatter = new BinaryFormatter();
            // Code, module name and message all have to survive the BinaryFormatter round trip.
            formatter.Serialize(stream, new DeviceAccessException(17, "no access", "DS1006"));
            stream.Position = 0;
            var copy = (DeviceAccessException)formatter.Deserialize(stream);
            Assert.Equal(17, copy.ErrorCode);
            Assert.Equal("DS1006", copy.ModuleName);
            Assert.Equal("no access", copy.Message);
        }

        [Fact]
        public void AddressComposedWithAnEmptyAddressEqualsTheParsedOne()
        {
            // An empty address on the left of "/" leaves just the right-hand segment.
            InventoryAddress composed = new InventoryAddress() / InventorySection.CPU[1];
            Assert.Equal("CPU[1]", composed.ToString());
            Assert.Equal((InventoryAddress)"CPU[1]", composed);
        }

        [Fact]
        public void AddressEndsOnlyWithWholeSegments()
        {
            InventoryAddress address = "CN[1]/SUBCPU[1]";
            // The text "SUBCPU[1]" ends in "CPU[1]", but only whole segments count, so this is
            // false.
            Assert.False(address.EndsWith("CPU[1]"));
        }
    }
}
