/*
 * Exercises the Ethernet bus-access functions in sequence. It lists providers and interfaces, then
 * registers, initializes and activates the first two interfaces as sender and receiver. After that
 * it sets receive filters, sends two hand-built raw frames, reads what arrives, prints buffer
 * status, and deactivates then unregisters both. Check labels the returned codes.
 */
using System;
using Eth = torneTec.BusAccess.Ethernet;

partial class Program
{
    /// <summary>
    /// Turns a returned code into readable form: GetErrorText supplies the text, and the line shows
    /// the label, the code and that text.
    /// </summary>
    static void Check(Eth.ErrorCode errCode, string what)
    {
        string text;
        Eth.Functions.GetErrorText(errCode, out text);
        Console.WriteLine("  {0}: {1} ({2})", what, errCode, text);
    }

    /// <summary>
    /// Builds a raw frame with the destination at bytes 0 to 5, the source at bytes 6 to 11, the
    /// type big-endian at bytes 12 and 13, and the ASCII payload from byte 14. Example: payload
    /// "hi" with type 0x88B5 gives 16 bytes, with byte 12 = 0x88 and byte 13 = 0xB5.
    /// </summary>
    static byte[] EthernetFrame(byte[] destination, byte[] source, ushort etherType, string payload)
    {
        byte[] data = new byte[14 + payload.Length];
        destination.CopyTo(data, 0);
        source.CopyTo(data, 6);
        data[12] = (byte)(etherType >> 8);
        data[13] = (byte)etherType;
        System.Text.Encoding.ASCII.GetBytes(payload).CopyTo(data, 14);
        return data;
    }

    static void Ethernet()
    {
        Console.WriteLine("== Ethernet (DsEthernetApi10)");
        Eth.AccessProviderInfo[] providers;
        Eth.Functions.GetAccessProviders(out providers);
        foreach (Eth.AccessProviderInfo p in providers)
            Console.WriteLine("  access provider {0}", p.AccessProviderName);
        Eth.InterfaceInfo[] interfaces;
        Eth.Functions.GetAvailableInterfaces(out interfaces);
        foreach (Eth.InterfaceInfo i in interfaces)
            Console.WriteLine("  interface {0} / {1} #{2} / {3}, MAC {4}", i.AccessProviderName, i.InterfaceName, i.InterfaceSerialNumber, i.InterfaceIdentifier, Hex(i.MacAddress));
        // Uses a handle that was never registered, to print the code this call returns for it.
        Check(Eth.Functions.ActivateInterface(12345), "activate unknown handle 12345");

        int tx, rx;
        // Needs at least two interfaces: the first becomes the sender tx and the second the
        // receiver rx.
        Eth.Functions.RegisterInterface(interfaces[0].AccessProviderName, interfaces[0].InterfaceName, interfaces[0].InterfaceSerialNumber, interfaces[0].InterfaceIdentifier, out tx);
        Eth.Functions.RegisterInterface(interfaces[1].AccessProviderName, interfaces[1].InterfaceName, interfaces[1].InterfaceSerialNumber, interfaces[1].InterfaceIdentifier, out rx);
        Eth.Functions.InitInterface(tx);
        Eth.Functions.InitInterface(rx);
        Eth.Functions.ActivateInterface(tx);
        Eth.Functions.ActivateInterface(rx);

        int code;
        string text;
        Check(Eth.Functions.SetFilter(rx, "tcp port 80"), "filter \"tcp port 80\"");
        // Reads the provider-specific code and text that follow the previous SetFilter call on rx.
        Eth.Functions.GetLastAccessProviderSpecificError(rx, out code, out text);
        Console.WriteLine("  access provider error {0}: {1}", code, text);
        Check(Eth.Functions.SetFilter(rx, "ether proto 0x88B5"), "filter \"ether proto 0x88B5\"");

        byte[] buffer = new byte[2 * 1536];
        var frames = new[]
        {
            new Eth.EthRawFrame { Data = EthernetFrame(interfaces[1].MacAddress, interfaces[0].MacAddress, 0x88B5, "hello over the loopback") },
            new Eth.EthRawFrame { Data = EthernetFrame(interfaces[1].MacAddress, interfaces[0].MacAddress, 0x0800, "an IPv4 frame the filter drops") },
        };
        uint sent;
        // C# evaluates arguments left to right, so the label reads sent only after TransmitFrames
        // has set it.
        Check(Eth.Functions.TransmitFrames(tx, buffer, frames, out sent), "transmit " + sent + " frames");
        foreach (Eth.EthRawFrame f in frames)
            Console.WriteLine("  sent     on {0}: {1} bytes [{2}]", interfaces[0].InterfaceIdentifier, f.Data.Length, Hex(f.Data));

        Eth.EthRawFrame[] received;
        Eth.Functions.ReadFrames(rx, buffer, out received);
        foreach (Eth.EthRawFrame f in received)
            Console.WriteLine("  received on {0}: {1} bytes [{2}]", interfaces[1].InterfaceIdentifier, f.Data.Length, Hex(f.Data));
        Eth.Functions.ReadFrames(rx, buffer, out received);
        Console.WriteLine("  empty queue: {0} frames", received.Length);

        uint size;
        bool accessible;
        Eth.Functions.GetInterfaceBufferSize(rx, out size);
        Eth.Functions.IsInterfaceAccessible(rx, out accessible);
        Console.WriteLine("  status: buffer size {0} bytes, accessible {1}", size, accessible);

        Check(Eth.Functions.DeactivateInterface(tx), "deactivate");
        Eth.Functions.DeactivateInterface(rx);
        Eth.Functions.UnregisterInterface(tx);
        Check(Eth.Functions.UnregisterInterface(rx), "unregister");
    }
}
