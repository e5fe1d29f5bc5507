using System;

// A bus tool's part over the bus access APIs: one method per API family.
// Run: mono BusAccess.exe (the loopback stand-ins under stubs/native play the interfaces).
partial class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "--bam-host")
            return LocationAsHost(args[1]);

        Lin();
        Ethernet();
        Location();
        return 0;
    }

    static string Hex(byte[] data) => BitConverter.ToString(data).Replace("-", " ");
}
