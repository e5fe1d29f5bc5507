/*
 * Exercises three bus APIs in turn: CAN 1.0, CAN 2.0 and FlexRay. The two CAN assemblies share the
 * namespace torneTec.BusAccess.Can, so the 2.0 one is reached through the extern alias can2 and
 * the Can2 prefix. Each method lists vendors and channels or controllers, then registers,
 * configures and activates them. It transmits from the first channel and reads on the second,
 * queries state, and provokes an error with a handle that was never registered. Finally it
 * deactivates and releases everything in reverse order. Most return codes are printed rather than
 * checked, so a failing step does not stop later ones.
 */
extern alias can2;
using System;
using System.Linq;
using torneTec.BusAccess.Can;
using Can2 = can2::torneTec.BusAccess.Can;
using Fr = torneTec.BusAccess.FlexRay;

// Does a bus tool's part on the three bus APIs: list vendors and channels, open two channels,
// send frames one way, read them on the other, read status, statistics and error texts.
static class Program
{
    /// <summary>
    /// Formats at most count bytes, clamped to the array length so a length field larger than Data
    /// cannot overrun it; { 0xCA, 0xFE, 0x00, 0x01 } with count 4 gives "CA-FE-00-01".
    /// </summary>
    static string Hex(byte[] data, int count) => BitConverter.ToString(data, 0, Math.Min(count, data.Length));

    static void Main()
    {
        CanV1();
        CanV2();
        FlexRay();
    }

    static void CanV1()
    {
        Console.WriteLine("== CAN API 1.0 (DsCANApi10)");
        // Both the vendor count and the vendor mask come back as out parameters.
        Functions.GetSupportedVendors(out uint vendorCount, out uint vendorMask);
        Console.WriteLine($"vendors: {vendorCount} (mask 0x{vendorMask:X})");
        Functions.GetAvailableChannels(out AvailableChannel[] channels);
        foreach (var c in channels)
            Console.WriteLine($"channel {c.CanTypeName}: {Functions.GetVendorName(c.IfType)} / {Functions.GetInterfaceName(c.IfType)} / {Functions.GetBusType(c.IfType)}, controller {c.ControllerIndex}, serial {c.HwSerialNumber}");
        // Requires at least two channels; the first one transmits and the second receives.
        uint tx = Functions.RegisterInterface(channels[0].IfType, channels[0].ControllerIndex, 0, IntPtr.Zero);
        uint rx = Functions.RegisterInterface(channels[1].IfType, channels[1].ControllerIndex, 0, IntPtr.Zero);
        // Both handles get the same sequence: initialise, set 500 kbaud, set acceptance with
        // all-zero arguments, then activate.
        foreach (var (h, c) in new[] { (tx, channels[0]), (rx, channels[1]) })
        {
            Functions.InitInterface(h, c.ControllerIndex, 0, IntPtr.Zero);
            Functions.SetBaudrate(h, Baudrate.Baudrate500KBaud);
            Functions.SetAcceptance(h, 0, 0, 0, 0);
            Functions.ActivateChannel(h);
        }
        // Sends IDs 0x100, 0x101 and 0x102, three frames in all.
        for (uint id = 0x100; id < 0x103; id++)
        {
            // The third data byte is the low byte of the ID, so ID 0x101 carries CA FE 01 01; Dlc
            // 4 matches the four data bytes.
            var msg = new CanMsg { FrameType = FrameType.DataFrame, Flags = (ushort)MsgFlag.Std, MsgId = id, Dlc = 4, Data = new byte[] { 0xCA, 0xFE, (byte)id, 0x01 } };
            // Interpolation evaluates its parts left to right, so TransmitMessage runs before its
            // out flags are printed.
            Console.WriteLine($"sent     id 0x{id:X3} [{Hex(msg.Data, msg.Dlc)}]: {Functions.TransmitMessage(tx, ref msg, out MsgFlag flags)} ({flags})");
        }
        Console.WriteLine($"read: {Functions.ReadReceiveQueue(rx, out CanMsg[] received)}");
        // The printed time is Millis times 65536 plus MillisOverflow, computed as long; for
        // example, Millis 1 and MillisOverflow 10 give 65546.
        foreach (var m in received)
            Console.WriteLine($"received id 0x{m.MsgId:X3} [{Hex(m.Data, m.Dlc)}] flags {(MsgFlag)m.Flags} at {m.TimeStamp.Millis * 65536L + m.TimeStamp.MillisOverflow} ms");
        Functions.GetBusState(tx, out BusStatus state);
        Console.WriteLine($"bus state of {channels[0].CanTypeName}: {state}");
        // 0x77 was never registered, so the call returns an error code whose text is printed.
        ErrorCode error = Functions.ActivateChannel(0x77);
        Functions.GetErrorText(error, out string text);
        Console.WriteLine($"unknown handle: {error} \"{text}\"");
        // Each handle is deactivated before it is unregistered.
        foreach (var h in new[] { tx, rx })
        {
            Functions.DeactivateChannel(h);
            Functions.UnRegisterInterface(h);
        }
    }

    static void CanV2()
    {
        Console.WriteLine("== CAN API 2.0 (DsCanApi20)");
        Can2.Functions.GetVendorInformation(out Can2.VendorInfo[] vendors);
        foreach (var v in vendors)
        {
            Can2.Functions.ConvertApiVersionToString(v.VendorApiVersion, out string version);
            Console.WriteLine($"vendor {v.VendorName}, API {version}, {v.VendorApiState}");
        }
        Can2.Functions.GetAvailableChannels(out Can2.ChannelInfo[] channels);
        // Holds one handle per channel at the same index; every channel is registered, but only
        // handles[0] sends and only handles[1] is read.
        var handles = new int[channels.Length];
        for (int i = 0; i < channels.Length; i++)
        {
            var c = channels[i];
            Can2.Functions.GetBusType(c.VendorName, c.InterfaceName, out string busType);
            Console.WriteLine($"channel {c.ChannelIdentifier}: {c.VendorName} / {c.InterfaceName} / {busType}, serial {c.InterfaceSerialNumber}");
            Can2.Functions.RegisterChannel(c.VendorName, c.InterfaceName, c.InterfaceSerialNumber, c.ChannelIdentifier, out handles[i]);
            // Each channel gets the maximum receive queue size and 500 kbaud; the last argument is
            // false.
            Can2.Functions.InitChannel(handles[i], Can2.Constants.MaxRxQueueSize, Can2.Constants.Baudrate500Kbaud, false);
            Can2.Functions.EnableBusStatistics(handles[i], true);
            Can2.Functions.SetAcceptance(handles[i], (uint)Can2.Acceptance.CodeBlockNone, (uint)Can2.Acceptance.MaskBlockNone, 0, 0);
            Can2.Functions.ActivateChannel(handles[i]);
        }
        // Builds three extended-ID FD messages, 0x18DA00F1 to 0x18DA00F3. Each has a DLC for 12
        // bytes and 64 data bytes whose values start at the message index, so message 1 begins 01
        // 02 03.
        var messages = Enumerable.Range(0, 3).Select(i => new Can2.CanMessage
        {
            MessageType = Can2.MessageType.Data, CanIdentifier = (uint)(0x18DA00F1 + i), CanIdentifierType = Can2.IdentifierType.Xtd,
            Flags = (uint)Can2.TxMessageFlag.Fd, DLC = Can2.Functions.ConvertByteCountToDlc(12),
            Data = Enumerable.Range(0, 64).Select(b => (byte)(b + i)).ToArray()
        }).ToArray();
        // The whole array goes out in one call.
        Console.WriteLine($"sent {messages.Length} FD frames: {Can2.Functions.TransmitMessages(handles[0], messages)}");
        Console.WriteLine($"read: {Can2.Functions.ReadReceiveQueue(handles[1], out Can2.CanMessage[] received)}");
        foreach (var m in received)
        {
            // The DLC is turned back into a byte count, which limits how many received Data bytes
            // are printed.
            int count = Can2.Functions.ConvertDlcToByteCount(m.DLC);
            // Statistics arrive in the same queue as frames and are decoded from the entry's Data.
            if (m.MessageType == Can2.MessageType.BusStatistics)
            {
                Can2.Functions.EncodeBusStatistics(m.Data, out Can2.BusStatistics s);
                Console.WriteLine($"statistics: rx ext FD {s.RxExtFDFrames}, tx ext FD {s.TxExtFDFrames}, error frames {s.ErrorFrames}");
            }
            else
                Console.WriteLine($"received {m.MessageType} id 0x{m.CanIdentifier:X8} {m.CanIdentifierType} [{Hex(m.Data, count)}] flags {(Can2.RxMessageFlag)m.Flags}, bus {m.BusInfo.BusStatus}");
        }
        // Bus info is read from the sending channel.
        Can2.Functions.GetBusInfo(handles[0], out Can2.BusInfo info);
        Console.WriteLine($"bus info of {channels[0].ChannelIdentifier}: {info.BusStatus}, tx errors {info.TxErrorCounter}");
        var error = Can2.Functions.ActivateChannel(77);
        Can2.Functions.GetErrorText(error, out string text);
        Console.WriteLine($"unknown handle: {error} \"{text}\"");
        // Every registered channel is torn down, not only the two that were used.
        foreach (var h in handles)
        {
            Can2.Functions.DeactivateChannel(h);
            Can2.Functions.UnregisterChannel(h);
        }
    }

    static void FlexRay()
    {
        Console.WriteLine("== FlexRay API 2.0 (DSFlexRayApi20)");
        // The application handle returned here is needed again for error texts and for
        // CloseFlexRayApi.
        Fr.Functions.InitFlexRayApi(out int application);
        Fr.Functions.GetAvailableControllers(application, out Fr.ControllerInformation[] controllers);
        // One configuration is shared by all controllers: 60 static slots of 24 with 8-word static
        // payloads, 3636 macroticks per cycle, on channel A.
        var config = new Fr.ControllerConfiguration { GdStaticSlot = 24, GNumberOfStaticSlots = 60, GPayloadLengthStatic = 8, GMacroPerCycle = 3636, Channel = Fr.Channel.ChannelA };
        for (int i = 0; i < controllers.Length; i++)
        {
            var c = controllers[i];
            Console.WriteLine($"controller {c.ControllerIndex}: {c.VendorName} / {c.InterfaceType} / {c.Connection}, serial {c.HwSerialNumber}");
            // Each controller is registered under its loop index i, which is why later calls
            // address controllers as 0 and 1.
            Fr.Functions.RegisterController(i, c.VendorName, c.InterfaceType, "BusAccessCanFlexRay", c.ControllerIndex, c.HwSerialNumber);
            Fr.Functions.ConfigureController(i, config);
        }
        // A transmit buffer on controller 0 and a receive buffer on controller 1, both for frame
        // ID 5 on channel A; the buffer IDs are returned through out parameters.
        var txBuffer = new Fr.MessageBufferConfiguration { Type = Fr.BufferType.MsgBufferTx, channelFilter = Fr.Channel.ChannelA, Tx = new Fr.TxBufferConfiguration { FrameId = 5 } };
        var rxBuffer = new Fr.MessageBufferConfiguration { Type = Fr.BufferType.MsgBufferRx, channelFilter = Fr.Channel.ChannelA, Rx = new Fr.RxBufferConfiguration { FrameId = 5 } };
        Fr.Functions.ConfigureMessageBuffer(0, out int txId, txBuffer);
        Fr.Functions.ConfigureMessageBuffer(1, out int rxId, rxBuffer);
        // Controller 0's state is read once with only itself started and again after controller 1
        // starts, to compare the two.
        Fr.Functions.StartController(0);
        Fr.Functions.GetControllerState(0, out Fr.ControllerState state);
        Console.WriteLine($"controller 0 alone: {state}");
        Fr.Functions.StartController(1);
        Fr.Functions.GetControllerState(0, out state);
        Console.WriteLine($"controller 0 with its peer: {state}");
        // Two payloads are sent, 10 20 30 01 and then 10 20 30 02.
        for (byte n = 1; n <= 2; n++)
        {
            var payload = new byte[] { 0x10, 0x20, 0x30, n };
            Console.WriteLine($"sent     slot 5 [{Hex(payload, payload.Length)}]: {Fr.Functions.TransmitMessage(0, txId, payload)}");
        }
        // Each frame's data is printed only up to its PayloadLength.
        Console.WriteLine($"read: {Fr.Functions.ReceiveMessages(1, out Fr.Frame[] frames)}");
        foreach (var f in frames)
            Console.WriteLine($"received slot {f.SlotId} cycle {f.CycleCount} {f.channel} header CRC 0x{f.HeaderCRC:X3} [{Hex(f.Data, f.PayloadLength)}]");
        // A second read straight away; the count shows what is left after the first read.
        Console.WriteLine($"read again: {Fr.Functions.ReceiveMessages(1, out frames)}, {frames.Length} frames");
        // Index 7 was never registered, so the error code and its text are shown.
        var error = Fr.Functions.StartController(7);
        Fr.Functions.GetAPIErrorText(application, error, out string text);
        Console.WriteLine($"unknown controller: {error} \"{text}\"");
        foreach (var h in new[] { 0, 1 })
        {
            Fr.Functions.StopController(h);
            Fr.Functions.UnRegisterController(h);
        }
        // The API is closed last, after both controllers have been stopped and unregistered.
        Console.WriteLine($"close: {Fr.Functions.CloseFlexRayApi(application)}");
    }
}
