/*
 * Runs the CAN bus functions against a virtual interface whose two channels form a loopback. Open
 * registers every available channel, initialises it, sets its baud rate and activates it, and
 * returns the handles in channel order; Close deactivates and then unregisters each one. Send
 * builds a data frame whose length code is the payload length. The tests check vendor and channel
 * discovery, error texts for unknown handles, the order a channel must go through, acceptance
 * filtering, delivery to the other channel and the bus error states.
 */
using System;
using System.Linq;
using torneTec.BusAccess.Can;
using Xunit;

namespace Security.Tests
{
    /// <summary>CAN API 1.0 through its stand-in (two virtual channels in a loopback).</summary>
    public class Part010Tests
    {
        /// <summary>
        /// Channel 0 always runs at 500 kBaud; only the receiving channels take rxBaudrate, so a
        /// different value gives a baud mismatch.
        /// </summary>
        private static uint[] Open(Baudrate rxBaudrate = Baudrate.Baudrate500KBaud)
        {
            Functions.GetAvailableChannels(out AvailableChannel[] channels);
            var handles = channels.Select(c => Functions.RegisterInterface(c.IfType, c.ControllerIndex, 0, IntPtr.Zero)).ToArray();
            for (int i = 0; i < handles.Length; i++)
            {
                // A handle must be initialised before it can be activated.
                Assert.Equal(ErrorCode.NoError, Functions.InitInterface(handles[i], channels[i].ControllerIndex, 0, IntPtr.Zero));
                Functions.SetBaudrate(handles[i], i == 0 ? Baudrate.Baudrate500KBaud : rxBaudrate);
                Assert.Equal(ErrorCode.NoError, Functions.ActivateChannel(handles[i]));
            }
            return handles;
        }

        private static void Close(uint[] handles)
        {
            foreach (var h in handles)
            {
                // Deactivate comes before unregister; after this the handles are no longer valid.
                Functions.DeactivateChannel(h);
                Functions.UnRegisterInterface(h);
            }
        }

        private static ErrorCode Send(uint handle, uint id, params byte[] data)
        {
            // Dlc is taken from the payload, so an 8-byte payload gives 8.
            var msg = new CanMsg { FrameType = FrameType.DataFrame, MsgId = id, Dlc = (byte)data.Length, Data = data };
            return Functions.TransmitMessage(handle, ref msg, out MsgFlag flags);
        }

        [Fact]
        public void DiscoversVendorAndChannelsAndNamesTheErrorOfAnUnknownHandle()
        {
            Assert.Equal(ErrorCode.NoError, Functions.GetSupportedVendors(out uint vendors, out uint mask));
            Assert.Equal(1u, vendors);
            Assert.Equal(ErrorCode.NoError, Functions.GetAvailableChannels(out AvailableChannel[] channels));
            Assert.Equal(new[] { "CL1", "CL2" }, channels.Select(c => c.CanTypeName));
            Assert.Equal(InterfaceNames.TornetecVirtualInterface, Functions.GetInterfaceName(channels[0].IfType));
            Assert.Equal(BusTypes.Virtual, Functions.GetBusType(channels[0].IfType));

            // 0x4711 was never returned by RegisterInterface, so the call fails with
            // ApiHandleNotValid.
            ErrorCode error = Functions.FlushReceiveQueue(0x4711);
            Assert.Equal(ErrorCode.ApiHandleNotValid, error);
            Functions.GetErrorText(error, out string text);
            Assert.Equal("API handle not valid", text);
        }

        [Fact]
        public void ChannelLifeCycleKeepsItsOrderAndTheAcceptanceFilterSelectsFrames()
        {
            Functions.GetAvailableChannels(out AvailableChannel[] channels);
            uint h = Functions.RegisterInterface(channels[1].IfType, channels[1].ControllerIndex, 0, IntPtr.Zero);
            Assert.NotEqual(Functions.InvalidHandle, h);
            // A channel can be registered only once; a second registration gives InvalidHandle.
            Assert.Equal(Functions.InvalidHandle, Functions.RegisterInterface(channels[1].IfType, channels[1].ControllerIndex, 0, IntPtr.Zero));
            // Activating a registered but uninitialised handle gives IfNotInit.
            Assert.Equal(ErrorCode.IfNotInit, Functions.ActivateChannel(h));
            Functions.UnRegisterInterface(h);

            var handles = Open();
            try
            {
                // The baud rate cannot change while the channel is active.
                Assert.Equal(ErrorCode.IfActive, Functions.SetBaudrate(handles[1], Baudrate.Baudrate250KBaud));
                // With mask 0x7F0, id 0x123 keeps 0x120 and matches the acceptance code; 0x223
                // keeps 0x220 and is dropped.
                Assert.Equal(ErrorCode.NoError, Functions.SetAcceptance(handles[1], 0x120, 0x7F0, 0, 0));
                Send(handles[0], 0x123, 1);
                Send(handles[0], 0x223, 2);
                Functions.ReadReceiveQueue(handles[1], out CanMsg[] received);
                Assert.Equal(new uint[] { 0x123 }, received.Select(m => m.MsgId));
                Assert.Equal(ErrorCode.NoError, Functions.DeactivateChannel(handles[1]));
                // Deactivating twice gives IfNotActive the second time.
                Assert.Equal(ErrorCode.IfNotActive, Functions.DeactivateChannel(handles[1]));
            }
            finally { Close(handles); }
            // After Close the handle is unknown.
            Assert.Equal(ErrorCode.ApiHandleNotValid, Functions.ActivateChannel(handles[0]));
        }

        [Fact]
        public void FramesArriveOnTheOtherChannelWithTheirPayloadAndAnEmptyQueueReadsNone()
        {
            var handles = Open();
            try
            {
                // The id needs more than 11 bits, so it goes out as an extended frame and arrives
                // with the Xtd flag.
                Assert.Equal(ErrorCode.NoError, Send(handles[0], 0x1ABCDEF0, 0xDE, 0xAD, 0xBE, 0xEF, 1, 2, 3, 4));
                Assert.Equal(ErrorCode.NoError, Functions.ReadReceiveQueue(handles[1], out CanMsg[] received));
                var m = Assert.Single(received);
                Assert.Equal(0x1ABCDEF0u, m.MsgId);
                Assert.Equal((ushort)MsgFlag.Xtd, m.Flags);
                Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF, 1, 2, 3, 4 }, m.Data);

                // A second read of a drained queue succeeds and returns an empty array.
                Assert.Equal(ErrorCode.NoError, Functions.ReadReceiveQueue(handles[1], out received));
                Assert.Empty(received);
                // The sender does not receive its own frames.
                Functions.ReadReceiveQueue(handles[0], out received);
                Assert.Empty(received);
            }
            finally { Close(handles); }
        }

        [Fact]
        public void UnacknowledgedFramesRaiseTheErrorCounterUntilTheBusIsOff()
        {
            // The receiver runs at 250 kBaud against the sender's 500 kBaud, so no frame is
            // acknowledged.
            var handles = Open(Baudrate.Baudrate250KBaud);
            try
            {
                Functions.GetBusState(handles[0], out BusStatus state);
                Assert.Equal(BusStatus.BusActive, state);
                // The counts fit the CAN rule of eight per transmit error: 12 × 8 = 96 reaches the
                // warning level, and 32 × 8 = 256 passes 255 to bus off.
                for (int i = 0; i < 12; i++) Send(handles[0], 0x100, 0);
                Functions.GetBusState(handles[0], out state);
                Assert.Equal(BusStatus.BusWarning, state);
                for (int i = 0; i < 20; i++) Send(handles[0], 0x100, 0);
                Functions.GetBusState(handles[0], out state);
                Assert.Equal(BusStatus.BusOff, state);
                Functions.GetReceiveQueueLevel(handles[1], out uint level);
                // Nothing reaches the receive queue of the mismatched channel.
                Assert.Equal(0u, level);
            }
            finally { Close(handles); }
        }
    }
}
