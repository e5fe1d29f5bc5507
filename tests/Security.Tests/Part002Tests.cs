/*
 * Tests the LIN bus API against the DsLinApi40 library, using one extra export of that library to
 * send a frame from one channel so that another channel receives it. Open registers a channel,
 * initialises it as a slave at 19200 baud and activates it, asserting every step. Close
 * unregisters channels and ignores the result. The tests cover vendor and channel discovery, error
 * texts, the order of a channel's life cycle, frame delivery, error flags and bus statistics, the
 * acceptance filter, and ID-dependent data lengths.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.BusAccess.Lin;
using Xunit;

namespace Security.Tests
{
    public class Part002Tests
    {
        // The stand-in's node that publishes a response on the bus (the LIN API has no transmit function).
        [DllImport("DsLinApi40.dll")]
        static extern int DSLIN_STUB_TransmitFrame(int channelHandle, byte frameId, byte[] data, byte length);

        /// <summary>
        /// Order matters: the life-cycle test shows that activation before InitChannel fails with
        /// ChannelNotInitialized. Each step is asserted, so a test stops at the first failing one.
        /// </summary>
        static int Open(string channel, Protocol protocol = Protocol.Version22)
        {
            int handle;
            Mode mode = Mode.Slave;
            uint baudrate = 19200;
            // The two empty strings leave the interface and the third name unset; only the vendor
            // and channel name are given.
            Assert.Equal(ErrorCode.NoError, Functions.RegisterChannel(VendorNames.Tornetec, "", "", channel, out handle));
            Assert.Equal(ErrorCode.NoError, Functions.InitChannel(handle, ref mode, ref protocol, ref baudrate));
            Assert.Equal(ErrorCode.NoError, Functions.ActivateChannel(handle));
            return handle;
        }

        /// <summary>
        /// Return codes are not checked, so unregistering a handle that is already gone does not
        /// fail the test.
        /// </summary>
        static void Close(params int[] handles)
        {
            foreach (int handle in handles)
                Functions.UnregisterChannel(handle);
        }

        [Fact]
        public void DiscoversVendorAndChannelsAndNamesTheErrorOfAnUnknownHandle()
        {
            VendorInfo[] vendors;
            ChannelInfo[] channels;
            string text;
            Assert.Equal(ErrorCode.NoError, Functions.GetVendorInformation(out vendors));
            Assert.Equal(VendorNames.Tornetec, Assert.Single(vendors).VendorName);
            Assert.Equal(ErrorCode.NoError, Functions.GetAvailableChannels(out channels));
            Assert.Equal(new[] { "LIN1", "LIN2" }, Array.ConvertAll(channels, c => c.ChannelIdentifier));

            // 12345 was never returned by RegisterChannel, so it is an unknown handle.
            ErrorCode errCode = Functions.ActivateChannel(12345);
            Assert.Equal(ErrorCode.InvalidChannelHandle, errCode);
            Assert.Equal(ErrorCode.NoError, Functions.GetErrorText(errCode, out text));
            Assert.Equal("Invalid channel handle.", text);
        }

        [Fact]
        public void ChannelGoesThroughItsLifeCycle()
        {
            int handle;
            Mode mode = Mode.Master;
            Protocol protocol = Protocol.Version21;
            uint baudrate = 9600;
            Assert.Equal(ErrorCode.NoError, Functions.RegisterChannel(VendorNames.Tornetec, InterfaceNames.TornetecDCICANLIN1, "", "LIN1", out handle));
            try
            {
                // A registered channel cannot be activated before InitChannel.
                Assert.Equal(ErrorCode.ChannelNotInitialized, Functions.ActivateChannel(handle));
                Assert.Equal(ErrorCode.NoError, Functions.InitChannel(handle, ref mode, ref protocol, ref baudrate));
                Assert.Equal(ErrorCode.NoError, Functions.ActivateChannel(handle));
                Assert.Equal(ErrorCode.NoError, Functions.SetAcceptance(handle, ulong.MaxValue, false));
                Assert.Equal(ErrorCode.NoError, Functions.DeactivateChannel(handle));
                // A second deactivation is refused because the channel is no longer active.
                Assert.Equal(ErrorCode.ChannelNotActivated, Functions.DeactivateChannel(handle));
                Assert.Equal(ErrorCode.NoError, Functions.UnregisterChannel(handle));
                Assert.Equal(ErrorCode.InvalidChannelHandle, Functions.ActivateChannel(handle));
            }
            finally { Close(handle); }
        }

        [Fact]
        public void FramesSentOnOneChannelArriveOnTheOtherWithTheirPayload()
        {
            int tx = Open("LIN1"), rx = Open("LIN2");
            try
            {
                // The export returns 0 on success, and it is not an ErrorCode.
                Assert.Equal(0, DSLIN_STUB_TransmitFrame(tx, 0x21, new byte[] { 0xCA, 0xFE, 0xBA, 0xBE }, 4));
                LinFrame[] frames;
                BusData[] data;
                Assert.Equal(ErrorCode.NoError, Functions.ReadReceiveQueue(rx, out frames));
                LinFrame frame = Assert.Single(frames);
                Assert.Equal(0x21, frame.FrameID);
                Assert.Equal(new byte[] { 0xCA, 0xFE, 0xBA, 0xBE }, frame.Data);
                // Both the Tx and checksum-error bits must be clear: the frame was received and
                // its checksum was good.
                Assert.Equal(0u, frame.FrameFlags & (uint)(FrameFlag.Tx | FrameFlag.ErrChecksum));

                Assert.Equal(0, DSLIN_STUB_TransmitFrame(tx, 0x3C, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, 8));
                Assert.Equal(ErrorCode.NoError, Functions.ReadReceiveQueueEx(rx, out data));
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, Assert.Single(data).Data);

                // Earlier reads emptied the queue, so this read finds nothing.
                Assert.Equal(ErrorCode.NoError, Functions.ReadReceiveQueue(rx, out frames));
                Assert.Empty(frames);
            }
            finally { Close(tx, rx); }
        }

        [Fact]
        public void BusStatisticsCountResponsesAndChecksumAndLengthErrors()
        {
            int tx = Open("LIN1"), rx = Open("LIN2");
            try
            {
                // Enabling statistics adds a statistics record to the receive queue after the
                // frames; it is data[3] below.
                Assert.Equal(ErrorCode.NoError, Functions.EnableBusStatistics(rx, true));
                // Frame 0x11 is checked with the classic checksum, so its response gets the
                // checksum error asserted below.
                Assert.Equal(ErrorCode.NoError, Functions.SetRxChecksumType(rx, 0x11, ChecksumType.Classic));
                DSLIN_STUB_TransmitFrame(tx, 0x10, new byte[] { 1, 2 }, 2);
                DSLIN_STUB_TransmitFrame(tx, 0x11, new byte[] { 3, 4 }, 2);
                // a response of the wrong length is an error only, even with a good checksum
                Assert.Equal(ErrorCode.NoError, Functions.SetRxDLC(rx, 0x12, 4));
                DSLIN_STUB_TransmitFrame(tx, 0x12, new byte[] { 5, 6 }, 2);

                BusData[] data;
                BusStatistics statistics;
                Assert.Equal(ErrorCode.NoError, Functions.ReadReceiveQueueEx(rx, out data));
                // Three responses plus one statistics record gives four entries.
                Assert.Equal(4, data.Length);
                Assert.Equal((uint)FrameFlag.ErrChecksum, data[1].FrameFlags & (uint)FrameFlag.ErrChecksum);
                // Both bits are masked, and only ErrDlc may be set: the length is wrong while the
                // checksum passes.
                Assert.Equal((uint)FrameFlag.ErrDlc, data[2].FrameFlags & (uint)(FrameFlag.ErrDlc | FrameFlag.ErrChecksum));
                Assert.Equal(BusDataType.BusStatistics, data[3].BusDataType);
                Assert.Equal(ErrorCode.NoError, Functions.EncodeBusStatistics(data[3], out statistics));
                // Only 0x10 counts as a good response; 0x11 (checksum) and 0x12 (length) are the
                // two errors.
                Assert.Equal(1u, statistics.RxResponses);
                Assert.Equal(2u, statistics.RxResponseErrors);
                // The measured rate matches the 19200 that Open configures.
                Assert.Equal(19200u, statistics.MeasuredBaudrate);
                // The size is fixed at 152 bytes, so any change to the struct's layout fails here.
                Assert.Equal(152, Marshal.SizeOf(typeof(BusStatistics)));
            }
            finally { Close(tx, rx); }
        }

        [Fact]
        public void AcceptanceFilterBlocksTheFramesItExcludes()
        {
            int tx = Open("LIN1"), rx = Open("LIN2");
            try
            {
                // With the flag false, the set bit 5 excludes frame 5 and leaves frame 6 through.
                Assert.Equal(ErrorCode.NoError, Functions.SetAcceptance(rx, 1UL << 5, false));
                DSLIN_STUB_TransmitFrame(tx, 5, new byte[] { 9 }, 1);
                DSLIN_STUB_TransmitFrame(tx, 6, new byte[] { 9 }, 1);
                LinFrame[] frames;
                // The return code is not checked; only the single surviving frame is.
                Functions.ReadReceiveQueue(rx, out frames);
                Assert.Equal(6, Assert.Single(frames).FrameID);
            }
            finally { Close(tx, rx); }
        }

        [Fact]
        public void IdDependentDlcTakesTheLengthFromTheFrameId()
        {
            // No channel is needed: with an ID-dependent DLC the length follows the LIN rule that
            // IDs 0x30–0x3F carry 8 bytes and 0x00–0x1F carry 2.
            var data = new BusData { FrameID = 0x30, DLC = SpecialDLC.IdDependent };
            Assert.Equal(8, data.Data.Length);
            data.FrameID = 0x05;
            Assert.Equal(2, data.Data.Length);
        }
    }
}
