/*
 * Exercises the CAN API on two virtual channels wired to each other in a loopback, so a frame
 * transmitted on the first channel is read from the second channel's receive queue. Open
 * registers, initializes and activates every reported channel in that order, and Close deactivates
 * and unregisters them. Tests call Close in finally, so a failing assert does not leave channels
 * registered for the next test. Message builds data frames whose FD flag and DLC follow from the
 * payload length.
 */
extern alias can2;
using System.Linq;
using can2::torneTec.BusAccess.Can;
using Xunit;

namespace Security.Tests
{
    /// <summary>CAN API 2.0 through its stand-in (two virtual CAN FD channels in a loopback).</summary>
    public class Part064Tests
    {
        /// <summary>
        /// Channel 0 is always set to 500 kbaud and only the other channel takes rxBaudrate, so a
        /// test can give the two ends different bit rates. Any step that fails stops the test at
        /// its assert, before handles are returned.
        /// </summary>
        private static int[] Open(uint rxBaudrate = Constants.Baudrate500Kbaud)
        {
            Functions.GetAvailableChannels(out ChannelInfo[] channels);
            var handles = new int[channels.Length];
            for (int i = 0; i < channels.Length; i++)
            {
                var c = channels[i];
                Assert.Equal(ErrorCode.NoError, Functions.RegisterChannel(c.VendorName, c.InterfaceName, c.InterfaceSerialNumber, c.ChannelIdentifier, out handles[i]));
                Assert.Equal(ErrorCode.NoError, Functions.InitChannel(handles[i], 64, i == 0 ? Constants.Baudrate500Kbaud : rxBaudrate, false));
                Assert.Equal(ErrorCode.NoError, Functions.ActivateChannel(handles[i]));
            }
            return handles;
        }

        /// <summary>
        /// Return codes are ignored, so a handle that is already deactivated or unregistered does
        /// not stop the cleanup of the remaining handles.
        /// </summary>
        private static void Close(int[] handles)
        {
            foreach (var h in handles)
            {
                Functions.DeactivateChannel(h);
                Functions.UnregisterChannel(h);
            }
        }

        /// <summary>
        /// A payload longer than eight bytes gets the FD flag, since a classic CAN frame carries at
        /// most eight. The DLC is converted from the byte count because for FD lengths the DLC is a
        /// length code rather than the count itself.
        /// </summary>
        private static CanMessage Message(uint id, IdentifierType type, params byte[] data) => new CanMessage
        {
            MessageType = MessageType.Data, CanIdentifier = id, CanIdentifierType = type,
            Flags = data.Length > 8 ? (uint)TxMessageFlag.Fd : 0, DLC = Functions.ConvertByteCountToDlc((ushort)data.Length), Data = data
        };

        [Fact]
        public void DiscoversVendorAndChannelsAndNamesTheErrorOfAnUnknownHandle()
        {
            Assert.Equal(ErrorCode.NoError, Functions.GetVendorInformation(out VendorInfo[] vendors));
            Assert.Equal(VendorNames.Tornetec, Assert.Single(vendors).VendorName);
            Functions.ConvertApiVersionToString(vendors[0].VendorApiVersion, out string version);
            Assert.Equal("2.0.1", version);
            Assert.Equal(ErrorCode.NoError, Functions.GetAvailableChannels(out ChannelInfo[] channels));
            Assert.Equal(new[] { "CAN 1", "CAN 2" }, channels.Select(c => c.ChannelIdentifier));
            Functions.GetBusType(channels[0].VendorName, channels[0].InterfaceName, out string busType);
            Assert.Equal(InterfaceBusTypes.Virtual, busType);
            Functions.IsChannelAvailable(channels[0].VendorName, channels[0].InterfaceName, channels[0].InterfaceSerialNumber, "CAN 3", out bool available);
            Assert.False(available);

            // Handle 47 was never registered, so the call fails with a handle error that
            // GetErrorText maps to a fixed text.
            ErrorCode error = Functions.FlushReceiveQueue(47);
            Assert.Equal(ErrorCode.InvalidChannelHandle, error);
            Functions.GetErrorText(error, out string text);
            Assert.Equal("Invalid channel handle", text);
        }

        [Fact]
        public void ChannelLifeCycleKeepsItsOrderAndTheAcceptanceFilterSelectsFrames()
        {
            Functions.GetAvailableChannels(out ChannelInfo[] channels);
            var c = channels[1];
            Assert.Equal(ErrorCode.NoError, Functions.RegisterChannel(c.VendorName, c.InterfaceName, c.InterfaceSerialNumber, c.ChannelIdentifier, out int h));
            // A registered channel is no longer reported as available, and activation before
            // InitChannel fails, so register, init and activate must happen in that order.
            Functions.IsChannelAvailable(c.VendorName, c.InterfaceName, c.InterfaceSerialNumber, c.ChannelIdentifier, out bool available);
            Assert.False(available);
            Assert.Equal(ErrorCode.ChannelNotInitialized, Functions.ActivateChannel(h));
            Functions.UnregisterChannel(h);

            var handles = Open();
            try
            {
                // The filter passes only the standard identifiers 0x120 and 0x121, and the
                // extended code and mask block every extended frame. Of the four frames, 0x122
                // fails the standard filter and the extended 0x121 is blocked, which leaves the
                // first and third frames.
                Assert.Equal(ErrorCode.NoError, Functions.CalculateAcceptanceFilter(new uint[] { 0x120, 0x121 }, IdentifierType.Std, out uint code, out uint mask));
                Assert.Equal(ErrorCode.NoError, Functions.SetAcceptance(handles[1], code, mask, unchecked((uint)Acceptance.CodeBlockAllXtd), unchecked((uint)Acceptance.MaskBlockAllXtd)));
                Functions.TransmitMessages(handles[0], new[] { Message(0x120, IdentifierType.Std, 1), Message(0x122, IdentifierType.Std, 2), Message(0x121, IdentifierType.Std, 3), Message(0x121, IdentifierType.Xtd, 4) });
                Functions.ReadReceiveQueue(handles[1], out CanMessage[] received);
                Assert.Equal(new uint[] { 0x120, 0x121 }, received.Select(m => m.CanIdentifier));
                Assert.Equal(ErrorCode.NoError, Functions.DeactivateChannel(handles[1]));
                // A second deactivate reports ChannelNotActivated instead of succeeding again.
                Assert.Equal(ErrorCode.ChannelNotActivated, Functions.DeactivateChannel(handles[1]));
            }
            finally { Close(handles); }
            // Once Close has unregistered the channel, the old handle is invalid rather than only
            // inactive.
            Assert.Equal(ErrorCode.InvalidChannelHandle, Functions.ActivateChannel(handles[0]));
        }

        [Fact]
        public void FramesArriveOnTheOtherChannelWithTheirPayloadAndAnEmptyQueueReadsNone()
        {
            var handles = Open();
            try
            {
                // Twenty bytes is more than eight, so Message sends an FD frame. 0x1FFFFFFF is the
                // largest 29-bit extended identifier.
                var payload = Enumerable.Range(1, 20).Select(b => (byte)b).ToArray();
                Assert.Equal(ErrorCode.NoError, Functions.TransmitMessages(handles[0], Message(0x1FFFFFFF, IdentifierType.Xtd, payload)));
                Assert.Equal(ErrorCode.NoError, Functions.ReadReceiveQueue(handles[1], out CanMessage[] received));
                var m = Assert.Single(received);
                Assert.Equal(0x1FFFFFFFu, m.CanIdentifier);
                Assert.Equal((uint)RxMessageFlag.Fd, m.Flags);
                // Data may be longer than the frame, so only the bytes covered by the DLC are
                // compared.
                Assert.Equal(payload, m.Data.Take(Functions.ConvertDlcToByteCount(m.DLC)));

                // The first read emptied the queue, and a second read still succeeds with an empty
                // array.
                Assert.Equal(ErrorCode.NoError, Functions.ReadReceiveQueue(handles[1], out received));
                Assert.Empty(received);
            }
            finally { Close(handles); }
        }

        [Fact]
        public void BusStatisticsAndBusInfoCountWhatHappened()
        {
            // The receiver runs at 250 kbaud and the transmitter at 500, so both frames meet a bit
            // rate mismatch. The statistics count two transmitted frames, two error frames and
            // none received, and the transmit error counter reaches 16, which is 8 for each of the
            // two transmit errors.
            var handles = Open(Constants.Baudrate250Kbaud);
            try
            {
                Functions.EnableBusStatistics(handles[0], true);
                Functions.TransmitMessages(handles[0], new[] { Message(0x10, IdentifierType.Std, 1), Message(0x11, IdentifierType.Std, 2) });
                // With statistics enabled, the transmitter's own queue holds exactly one bus
                // statistics message.
                Functions.ReadReceiveQueue(handles[0], out CanMessage[] received);
                var statistics = Assert.Single(received);
                Assert.Equal(MessageType.BusStatistics, statistics.MessageType);
                Assert.Equal(ErrorCode.NoError, Functions.EncodeBusStatistics(statistics.Data, out BusStatistics s));
                Assert.Equal(2u, s.TxStdFrames);
                Assert.Equal(2u, s.ErrorFrames);
                Assert.Equal(0u, s.RxStdFrames);

                Assert.Equal(ErrorCode.NoError, Functions.GetBusInfo(handles[0], out BusInfo info));
                Assert.Equal(BusStatus.Active, info.BusStatus);
                Assert.Equal(16, info.TxErrorCounter);
            }
            finally { Close(handles); }
        }
    }
}
