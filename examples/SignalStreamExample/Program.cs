/*
 * A producer writes three blocks of four timestamps and speed values into a cluster created
 * through the coordinator singleton, and commits each block. After each commit it fetches the
 * newest samples through the reader handle obtained from Advise. Once all three blocks are
 * written, it reads the cached samples, a sample range and a time interval, then destroys the
 * cluster and checks that the cluster is gone.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.DataTypes;
using torneTec.SignalStream;
using torneTec.SignalStream.Coordinator;
using torneTec.SignalStream.Interfaces;

// Does a caller's part: a producer writes a time axis and one signal into a cluster made through
// the coordinator and commits; a consumer reads the data back through the cluster and prints it.
internal static class Program
{
    private class ClusterClient : ISignalClusterEvents
    {
        public void SignalClusterChanged(ISignalCluster cluster)
        {
            Console.WriteLine($"  cluster '{cluster.Name}' changed, time axis now {cluster.GetTimeAxisBounds()}");
        }
    }

    /// <summary>
    /// MemoryMarshal.Cast reads the raw bytes as doubles and drops trailing bytes that do not fill
    /// a whole double; for example, 32 bytes give 4 values.
    /// </summary>
    private static string Format(ReadOnlyMemory<byte> bytes)
    {
        return string.Join(", ", MemoryMarshal.Cast<byte, double>(bytes.Span).ToArray().Select(v => v.ToString(CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// The result is disposed right after printing, so each fetch result can be passed here only
    /// once.
    /// </summary>
    private static void Print(string what, IFetchResult result)
    {
        Console.WriteLine($"{what}: {result.NumberOfSamples} samples, t = [{Format(result.Timestamps)}], values = [{Format(result.Samples)}]");
        result.Dispose();
    }

    private static void Main()
    {
        var coordinator = SignalStreamCoordinator.Instance;
        var cluster = coordinator.CreateSignalCluster("Platform1", "Measurement");
        cluster.SignalStreamCreated += (s, e) => Console.WriteLine($"stream created: {e.ParentCluster}/{e.StreamName}");

        var timeAxis = cluster.AddTimeAxis();
        var speed = cluster.AddSignalStream("Speed");
        speed.Configure(BaseType.Double, 1, new SignalDimensions(new uint[] { 1 }));
        Console.WriteLine($"cluster exists: {coordinator.ClusterExists("Platform1", "Measurement")}");

        cluster.Advise("Monitor", new ClusterClient(), out _);
        speed.Advise("Reader", null, out var reader);

        for (var block = 0; block < 3; block++)
        {
            // For block 1, Range gives indexes 4 to 7, so the times are about 0.4, 0.5, 0.6 and
            // 0.7 and the values 100·t² are about 16, 25, 36 and 49.
            var times = Enumerable.Range(block * 4, 4).Select(i => i * 0.1).ToArray();
            var values = times.Select(t => 100 * t * t).ToArray();
            timeAxis.AddSamples(4, new ReadOnlySpan<double>(times));
            speed.AddSamples(4, new ReadOnlySpan<double>(values));
            Console.WriteLine($"commit {block + 1}:");
            cluster.Commit();
            var latest = cluster.FetchLatestSamplesWithTimestamps(new[] { Tuple.Create("Speed", reader) });
            Print("  latest", latest["Speed"]);
        }

        Print("cached", cluster.FetchCachedSamplesWithTimestamps(new[] { "Speed" })["Speed"]);
        Print("range 2..5", cluster.FetchSampleRangeWithTimestamps(new[] { "Speed" }, 2, 5)["Speed"]);
        // Of the twelve times written, only about 0.4 and 0.5 lie between 0.35 and 0.55.
        Print("interval 0.35..0.55", cluster.FetchSamplesInIntervalWithTimestamps(new[] { "Speed" }, new TimeAxisBounds(true, 0.35, 0.55))["Speed"]);

        coordinator.DestroySignalCluster("Platform1", "Measurement");
        Console.WriteLine($"cluster exists after destroy: {coordinator.ClusterExists("Platform1", "Measurement")}");
    }
}
