/*
 * Exercises the Ethernet bus-access functions end to end: provider and interface discovery, the
 * register, init and activate life cycle of an interface handle, raw frame transfer from Port1 to
 * Port2, EtherType filtering and buffer limits. Open and Close wrap the life cycle, so each
 * transfer test takes its handles from Open and hands them back to Close in a finally block. Frame
 * builds the raw frames that the tests send and then compare byte for byte on the receiving side.
 */
using System;
using System.Text;
using torneTec.BusAccess.Ethernet;
using Xunit;

namespace Security.Tests
{
    public class Part016Tests
    {
        /// <summary>
        /// Registers a Tornetec interface on the given port and takes it through InitInterface and
        /// ActivateInterface, asserting NoError at each step. The life-cycle test shows why: a
        /// handle that is not initialized cannot be activated, and a handle that is not active
        /// refuses queue calls.
        /// </summary>
        static int Open(string port)
        {
            int handle;
            Assert.Equal(ErrorCode.NoError, Functions.RegisterInterface(AccessProviderNames.Tornetec, "", "", port, out handle));
            Assert.Equal(ErrorCode.NoError, Functions.InitInterface(handle));
            Assert.Equal(ErrorCode.NoError, Functions.ActivateInterface(handle));
            return handle;
        }

        /// <summary>
        /// Ignores the codes that UnregisterInterface returns, so it can run in a finally block on
        /// a handle the test has already unregistered, as the life-cycle test does.
        /// </summary>
        static void Close(params int[] handles)
        {
            foreach (int handle in handles)
                Functions.UnregisterInterface(handle);
        }

        /// <summary>
        /// Builds a 14-byte header followed by the ASCII payload; both address fields stay zero and
        /// the EtherType goes big-endian into bytes 12 and 13. Example: Frame(0x88B5, "first")
        /// gives 19 bytes, with 0x88 at index 12 and 0xB5 at index 13.
        /// </summary>
        static EthRawFrame Frame(ushort etherType, string payload)
        {
            byte[] data = new byte[14 + payload.Length];
            data[12] = (byte)(etherType >> 8);
            data[13] = (byte)etherType;
            Encoding.ASCII.GetBytes(payload).CopyTo(data, 14);
            return new EthRawFrame { Data = data };
        }

        [Fact]
        public void DiscoversProviderAndInterfacesAndNamesTheErrorOfAnUnknownHandle()
        {
            AccessProviderInfo[] providers;
            InterfaceInfo[] interfaces;
            string text;
            Assert.Equal(ErrorCode.NoError, Functions.GetAccessProviders(out providers));
            Assert.Equal(AccessProviderNames.Tornetec, Assert.Single(providers).AccessProviderName);
            Assert.Equal(ErrorCode.NoError, Functions.GetAvailableInterfaces(out interfaces));
            // The interface list is expected to hold exactly two entries, and the second one is
            // pinned by its MAC address.
            Assert.Equal(2, interfaces.Length);
            Assert.Equal(new byte[] { 2, 0, 0, 0, 0, 2 }, interfaces[1].MacAddress);

            // 12345 was never returned by RegisterInterface, so activating it must fail, and
            // GetErrorText must turn that code into its fixed text.
            ErrorCode errCode = Functions.ActivateInterface(12345);
            Assert.Equal(ErrorCode.InvalidInterfaceHandle, errCode);
            Assert.Equal(ErrorCode.NoError, Functions.GetErrorText(errCode, out text));
            Assert.Equal("Invalid interface handle.", text);
        }

        [Fact]
        public void InterfaceGoesThroughItsLifeCycle()
        {
            int handle;
            // An empty provider name still registers; the new handle starts out neither
            // initialized nor active.
            Assert.Equal(ErrorCode.NoError, Functions.RegisterInterface("", "", "", "Port1", out handle));
            try
            {
                // Activation before InitInterface is refused, so register, init, activate is the
                // required order.
                Assert.Equal(ErrorCode.InterfaceNotInitialized, Functions.ActivateInterface(handle));
                Assert.Equal(ErrorCode.NoError, Functions.InitInterface(handle));
                Assert.Equal(ErrorCode.NoError, Functions.ActivateInterface(handle));
                Assert.Equal(ErrorCode.NoError, Functions.SetFilter(handle, "ether proto 0x0800"));
                Assert.Equal(ErrorCode.NoError, Functions.DeactivateInterface(handle));
                // Once deactivated, the handle refuses queue operations with InterfaceNotActivated
                // rather than with an invalid-handle error.
                Assert.Equal(ErrorCode.InterfaceNotActivated, Functions.FlushReceiveQueue(handle));
                Assert.Equal(ErrorCode.NoError, Functions.UnregisterInterface(handle));
                // After UnregisterInterface the same number is no longer a valid handle.
                Assert.Equal(ErrorCode.InvalidInterfaceHandle, Functions.ActivateInterface(handle));
            }
            finally { Close(handle); }
        }

        [Fact]
        public void FramesSentOnOneInterfaceArriveOnTheOtherWithTheirPayload()
        {
            int tx = Open("Port1"), rx = Open("Port2");
            try
            {
                // Room for three frames of 1536 bytes each; the same buffer stages the transmitted
                // frames and then receives.
                byte[] buffer = new byte[3 * 1536];
                EthRawFrame[] sent = { Frame(0x88B5, "first"), Frame(0x0800, "second frame") }, received;
                uint count;
                // count reports how many frames were accepted, here both of them.
                Assert.Equal(ErrorCode.NoError, Functions.TransmitFrames(tx, buffer, sent, out count));
                Assert.Equal(2u, count);
                Assert.Equal(ErrorCode.NoError, Functions.ReadFrames(rx, buffer, out received));
                Assert.Equal(2, received.Length);
                Assert.Equal(sent[0].Data, received[0].Data);
                Assert.Equal(sent[1].Data, received[1].Data);
                // Received frames carry the handle of the interface that read them, not the
                // sender's.
                Assert.Equal(rx, received[1].InterfaceHandle);

                // The first read drained the receive queue, so a second read returns an empty
                // array.
                Assert.Equal(ErrorCode.NoError, Functions.ReadFrames(rx, buffer, out received));
                Assert.Empty(received);
            }
            finally { Close(tx, rx); }
        }

        [Fact]
        public void StatusAndTheProvidersTextForAFilterItCannotRead()
        {
            int rx = Open("Port2");
            try
            {
                uint size;
                bool accessible;
                int code;
                string text;
                Assert.Equal(ErrorCode.NoError, Functions.GetInterfaceBufferSize(rx, out size));
                // The buffer must hold at least one 1536-byte frame.
                Assert.True(size >= 1536);
                Assert.Equal(ErrorCode.NoError, Functions.IsInterfaceAccessible(rx, out accessible));
                Assert.True(accessible);
                // The provider accepts "ether proto" filters but refuses this form. The generic
                // code only says the failure is provider-specific; the detail comes from
                // GetLastAccessProviderSpecificError, whose text names the rejected filter.
                Assert.Equal(ErrorCode.AccessProviderSpecificError, Functions.SetFilter(rx, "tcp port 80"));
                Assert.Equal(ErrorCode.NoError, Functions.GetLastAccessProviderSpecificError(rx, out code, out text));
                Assert.NotEqual(0, code);
                Assert.Contains("tcp port 80", text);
            }
            finally { Close(rx); }
        }

        [Fact]
        public void FilterPassesOnlyItsEtherType()
        {
            int tx = Open("Port1"), rx = Open("Port2");
            try
            {
                byte[] buffer = new byte[3 * 1536];
                EthRawFrame[] received;
                Assert.Equal(ErrorCode.NoError, Functions.SetFilter(rx, "ether proto 0x88B5"));
                // The frame with the other EtherType is dropped on the receive side; the return
                // codes of these two calls are not checked here.
                Functions.TransmitFrames(tx, buffer, new[] { Frame(0x0800, "dropped"), Frame(0x88B5, "kept") });
                Functions.ReadFrames(rx, buffer, out received);
                // Bytes 14 to 17 are the payload right after the header, so reading them proves
                // that the surviving frame is the 0x88B5 one.
                Assert.Equal("kept", Encoding.ASCII.GetString(Assert.Single(received).Data, 14, 4));
            }
            finally { Close(tx, rx); }
        }

        [Fact]
        public void FramesThatDoNotFitTheBufferAreNotSent()
        {
            int tx = Open("Port1"), rx = Open("Port2");
            try
            {
                EthRawFrame[] received;
                // Each frame carries only 15 bytes, 30 together, yet a 40-byte buffer yields
                // BufferTooSmall, so the buffer needs more room per frame than the raw data. The
                // read on Port2 then shows that neither frame went out.
                Assert.Equal(ErrorCode.BufferTooSmall, Functions.TransmitFrames(tx, new byte[40], new[] { Frame(0x88B5, "a"), Frame(0x88B5, "b") }));
                Functions.ReadFrames(rx, new byte[1536], out received);
                Assert.Empty(received);
            }
            finally { Close(tx, rx); }
        }
    }
}
