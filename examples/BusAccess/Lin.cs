/*
 * Walks the LIN API through Functions. It lists vendors and channels, registers the first two
 * channels and sets them up as a 19200-baud master and slave. It then sends three frames from the
 * master through DSLIN_STUB_TransmitFrame and reads the slave's queue, whose entries are data
 * frames or bus statistics. It reads the master's queue twice before deactivating and
 * unregistering both channels. Each channel is registered, initialised, configured and activated,
 * in that order, before anything is sent, and the queues are read only after all frames are out.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.BusAccess.Lin;

partial class Program
{
    // The LIN API has no transmit entry point: the stand-in's one extra export plays the node that publishes a response.
    [DllImport("DsLinApi40.dll")]
    static extern int DSLIN_STUB_TransmitFrame(int channelHandle, byte frameId, byte[] data, byte length);

    /// <summary>
    /// Looks up the text for an error code and prints it with the label and the code. It returns
    /// nothing and throws nothing, so the caller carries on whatever the result.
    /// </summary>
    static void Check(ErrorCode errCode, string what)
    {
        string text;
        Functions.GetErrorText(errCode, out text);
        Console.WriteLine("  {0}: {1} ({2})", what, errCode, text);
    }

    static void Lin()
    {
        Console.WriteLine("== LIN (DsLinApi40)");
        VendorInfo[] vendors;
        Functions.GetVendorInformation(out vendors);
        foreach (VendorInfo vendor in vendors)
        {
            string version;
            Functions.ConvertApiVersionToString(vendor.ApiVersion, out version);
            Console.WriteLine("  vendor {0}, API {1}", vendor.VendorName, version);
        }
        ChannelInfo[] channels;
        Functions.GetAvailableChannels(out channels);
        foreach (ChannelInfo c in channels)
            Console.WriteLine("  channel {0} / {1} #{2} / {3}", c.VendorName, c.InterfaceName, c.InterfaceSerialNumber, c.ChannelIdentifier);
        // Handle 12345 is used before any channel is registered, so ActivateChannel returns an
        // error code that Check prints.
        Check(Functions.ActivateChannel(12345), "activate unknown handle 12345");

        int tx, rx;
        // Indexes 0 and 1 require at least two channels, otherwise an IndexOutOfRangeException is
        // thrown; tx is the first channel and rx the second.
        Functions.RegisterChannel(channels[0].VendorName, channels[0].InterfaceName, channels[0].InterfaceSerialNumber, channels[0].ChannelIdentifier, out tx);
        Functions.RegisterChannel(channels[1].VendorName, channels[1].InterfaceName, channels[1].InterfaceSerialNumber, channels[1].ChannelIdentifier, out rx);
        // InitChannel takes mode, protocol and baudrate by ref and may write them back, so the
        // slave gets its own variables, untouched by the master's call.
        Mode master = Mode.Master, slave = Mode.Slave;
        Protocol protocol = Protocol.Version22, rxProtocol = Protocol.Version22;
        uint baudrate = 19200, rxBaudrate = 19200;
        Check(Functions.InitChannel(tx, ref master, ref protocol, ref baudrate), "init " + channels[0].ChannelIdentifier + " master 19200");
        Check(Functions.InitChannel(rx, ref slave, ref rxProtocol, ref rxBaudrate), "init " + channels[1].ChannelIdentifier + " slave 19200");
        // Only bit 0x3F of the 64-bit mask is set, the same number as the ID of the third frame
        // sent below.
        Functions.SetAcceptance(rx, 1UL << 0x3F, false);
        // 0x21 is the ID of the second frame, so the slave checks that frame with the classic
        // checksum.
        Functions.SetRxChecksumType(rx, 0x21, ChecksumType.Classic);
        // The read loop below treats every queue entry that is not a DataFrame as statistics.
        Functions.EnableBusStatistics(rx, true);
        Functions.ActivateChannel(tx);
        Functions.ActivateChannel(rx);

        // Each array holds the frame ID followed by its data bytes; { 0x21, 0xCA, 0xFE, 0xBA, 0xBE
        // } is ID 0x21 with four bytes.
        var frames = new[] { new byte[] { 0x10, 0x01, 0x02 }, new byte[] { 0x21, 0xCA, 0xFE, 0xBA, 0xBE }, new byte[] { 0x3F, 0xFF } };
        foreach (byte[] f in frames)
        {
            // The data is everything after the ID byte, so { 0x3F, 0xFF } yields one byte, 0xFF.
            byte[] data = new byte[f.Length - 1];
            Array.Copy(f, 1, data, 0, data.Length);
            // The returned status is not checked, and the length is cast to byte.
            DSLIN_STUB_TransmitFrame(tx, f[0], data, (byte)data.Length);
            Console.WriteLine("  sent     on {0}: ID 0x{1:X2} [{2}]", channels[0].ChannelIdentifier, f[0], Hex(data));
        }

        BusData[] received;
        Functions.ReadReceiveQueueEx(rx, out received);
        foreach (BusData d in received)
        {
            if (d.BusDataType == BusDataType.DataFrame)
                Console.WriteLine("  received on {0}: ID 0x{1:X2} [{2}] flags {3}", channels[1].ChannelIdentifier, d.FrameID, Hex(d.Data), (FrameFlag)d.FrameFlags);
            else
            {
                BusStatistics s;
                // Turns a non-data entry into BusStatistics fields.
                Functions.EncodeBusStatistics(d, out s);
                Console.WriteLine("  statistics: baudrate {0}, rx responses {1}, rx response errors {2}, bus errors {3}", s.MeasuredBaudrate, s.RxResponses, s.RxResponseErrors, s.BusErrors);
            }
        }
        LinFrame[] echoed, empty;
        // Reads the master's own queue; the label counts these frames as echoed with the Tx flag.
        Functions.ReadReceiveQueue(tx, out echoed);
        Console.WriteLine("  {0} frames echoed with Tx flag on {1}", echoed.Length, channels[0].ChannelIdentifier);
        // A second read straight away; the label expects the first read to have drained the queue.
        Functions.ReadReceiveQueue(tx, out empty);
        Console.WriteLine("  empty queue: {0} frames", empty.Length);

        // Both channels are deactivated before they are unregistered; only two of the four results
        // are printed.
        Check(Functions.DeactivateChannel(tx), "deactivate");
        Functions.DeactivateChannel(rx);
        Functions.UnregisterChannel(tx);
        Check(Functions.UnregisterChannel(rx), "unregister");
    }
}
