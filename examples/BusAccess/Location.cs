using System;
using System.Diagnostics;
using System.IO;
using torneTec.BusAccess.LocationInfo;

partial class Program
{
    // The native host's part: a host exe with DsBusAccessManager.xml beside it, whose location entry
    // (encrypted with the lower-cased exe name) names the folder of DsBusAccessManagerAP.dll.
    // The host exe here is a copy of the Mono runtime, so that the process's main module is that exe.
    static void Location()
    {
        Console.WriteLine("== Bus access location (LocationInfo)");
        string cipher = BamLocationInfoCryptography.EncryptString("bamhost|BusAccessManager", "bamhost");
        Console.WriteLine("  encrypted \"bamhost|BusAccessManager\": {0}", cipher);
        Console.WriteLine("  decrypted: {0}", BamLocationInfoCryptography.DecryptString(cipher, "bamhost"));

        string hostDir = Path.Combine(Path.GetTempPath(), "bamhost-" + Process.GetCurrentProcess().Id);
        Directory.CreateDirectory(Path.Combine(hostDir, "BusAccessManager"));
        File.WriteAllText(Path.Combine(hostDir, "BusAccessManager", "DsBusAccessManagerAP.dll"), "");
        File.WriteAllText(Path.Combine(hostDir, "DsBusAccessManager.xml"),
            "<DsBusAccessManager><LocationInfo Version=\"1.0\"><Value>" + cipher + "</Value></LocationInfo></DsBusAccessManager>");
        string host = Path.Combine(hostDir, "bamhost");
        File.Copy(Process.GetCurrentProcess().MainModule.FileName, host, true);
        Process.Start("chmod", "+x \"" + host + "\"").WaitForExit();

        var start = new ProcessStartInfo(host, "\"" + typeof(Program).Assembly.Location + "\" --bam-host host") { UseShellExecute = false };
        using (Process p = Process.Start(start))
            p.WaitForExit();
        File.Delete(Path.Combine(hostDir, "BusAccessManager", "DsBusAccessManagerAP.dll"));
        using (Process p = Process.Start(start))
            p.WaitForExit();
        Directory.Delete(hostDir, true);
    }

    static int LocationAsHost(string name)
    {
        string dll;
        bool found = BamLocationInfoProvider.GetBamLocation(out dll);
        Console.WriteLine("  host {0}: GetBamLocation -> {1} {2}", Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName), found, dll);
        return found ? 0 : 1;
    }
}
