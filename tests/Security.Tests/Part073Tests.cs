/*
 * Drives the signal stream coordinator and its clusters end to end. Clusters are created, found
 * and destroyed by platform and name, and streams are filled with doubles through the helpers
 * below. Commit makes samples visible, and the fetch methods return them as raw bytes that are
 * reinterpreted as doubles. Each test uses its own platform name because the coordinator is one
 * shared instance and a repeated name would hit the duplicate check. Clients registered with
 * Advise receive change callbacks and keep a read position, which the latest-sample fetch and
 * Cleanup depend on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.DataTypes;
using torneTec.SignalStream;
using torneTec.SignalStream.Coordinator;
using torneTec.SignalStream.Exceptions;
using torneTec.SignalStream.Interfaces;
using torneTec.SignalStream.Internal;
using Xunit;

namespace Security.Tests
{
    public class Part073Tests
    {
        /// <summary>
        /// Records every callback as text in arrival order, so a test can assert which
        /// notifications came and their sequence, e.g. "A 3" for three new samples on stream A.
        /// </summary>
        private class Recorder : ISignalClusterEvents, ISignalStreamEvents
        {
            public readonly List<string> Calls = new List<string>();
            public void SignalClusterChanged(ISignalCluster cluster) => Calls.Add("cluster " + cluster.Name);
            public void SignalStreamChanged(uint numberOfNewSamples, ISignalStream stream) => Calls.Add(stream.Name + " " + numberOfNewSamples);
        }

        /// <summary>
        /// A one-element shape used for every stream here, so each sample is a single double.
        /// </summary>
        private static readonly SignalDimensions Scalar = new SignalDimensions(new uint[] { 1 });

        // A cluster on its own platform with a time axis and the given streams, all of doubles.
        private static ISignalCluster NewCluster(string platform, out ISignalStream time, params string[] streams)
        {
            var cluster = SignalStreamCoordinator.Instance.CreateSignalCluster(platform, "C");
            time = cluster.AddTimeAxis();
            foreach (var name in streams)
                cluster.AddSignalStream(name).Configure(BaseType.Double, 1, Scalar);
            return cluster;
        }

        /// <summary>
        /// The sample count passed is the array length, and the span wraps that same array.
        /// </summary>
        private static void Add(ISignalStream stream, params double[] values)
            => stream.AddSamples((ulong)values.Length, new ReadOnlySpan<double>(values));

        /// <summary>
        /// Reinterprets the fetched bytes as doubles and copies them into an array so xUnit can
        /// compare them; trailing bytes short of a full eight are dropped by the cast.
        /// </summary>
        private static double[] Doubles(ReadOnlyMemory<byte> bytes)
            => MemoryMarshal.Cast<byte, double>(bytes.Span).ToArray();

        [Fact]
        public void CoordinatorCreatesFindsAndDestroysClusters()
        {
            var coordinator = SignalStreamCoordinator.Instance;
            var cluster = coordinator.CreateSignalCluster("P073a", "C");
            Assert.Same(cluster, coordinator.GetSignalCluster("P073a", "C"));
            Assert.Equal("P073a", cluster.PlatformContext);
            // After destruction, ClusterExists answers false rather than throwing.
            coordinator.DestroySignalCluster("P073a", "C");
            Assert.False(coordinator.ClusterExists("P073a", "C"));
        }

        [Fact]
        public void CoordinatorRejectsDuplicatesUnknownsAndEmptyNames()
        {
            var coordinator = SignalStreamCoordinator.Instance;
            coordinator.CreateSignalCluster("P073b", "C");
            Assert.Throws<SignalClusterAlreadyExistsException>(() => coordinator.CreateSignalCluster("P073b", "C"));
            // An unknown platform throws from GetSignalCluster, while ClusterExists on the same
            // pair answers false without throwing.
            Assert.Throws<NoSuchPlatformException>(() => coordinator.GetSignalCluster("P073-none", "C"));
            Assert.False(coordinator.ClusterExists("P073-none", "C"));
            // Here the platform exists but the cluster name does not, which gives a different
            // exception than an unknown platform.
            Assert.Throws<NoSuchSignalClusterException>(() => coordinator.DestroySignalCluster("P073b", "X"));
            Assert.Throws<InvalidObjectIdentifierException>(() => coordinator.CreateSignalCluster("P073b", ""));
        }

        [Fact]
        public void FactoryCreatesNamedStream()
        {
            Assert.Equal("S", SignalStreamFactory.CreateStream("S").Name);
        }

        [Fact]
        public void CommitTakesOnlyTheSamplesAllStreamsHaveAndNotifiesClients()
        {
            var cluster = NewCluster("P073c", out var time, "A", "B");
            var recorder = new Recorder();
            // The cluster client and the stream reader share one recorder, so their callbacks land
            // in one list and their relative order can be checked.
            cluster.Advise("cli", recorder, out _);
            cluster["A"].Advise("reader", recorder, out _);
            Add(time, 0, 1, 2, 3, 4);
            Add(cluster["A"], 10, 11, 12);
            Add(cluster["B"], 20, 21, 22, 23);

            // The time axis has 5 samples, A has 3 and B has 4, so the commit takes the smallest
            // count, 3. A's reader hears "A 3" before the cluster client is told, and B's fourth
            // sample is left out of the cached data.
            cluster.Commit();

            Assert.Equal(new[] { "A 3", "cluster C" }, recorder.Calls);
            var cached = cluster.FetchCachedSamplesWithTimestamps(new[] { "B" })["B"];
            Assert.Equal(new double[] { 20, 21, 22 }, Doubles(cached.Samples));
            Assert.Equal(new double[] { 0, 1, 2 }, Doubles(cached.Timestamps));
        }

        [Fact]
        public void CommitNeedsTimeAxisAndWaitsWhileSuspended()
        {
            var bare = SignalStreamCoordinator.Instance.CreateSignalCluster("P073d", "C");
            // A cluster without a time axis cannot commit, even when it has no streams.
            Assert.Throws<MissingTimeAxisException>(() => bare.Commit());

            var cluster = NewCluster("P073e", out var time, "A");
            Add(time, 0, 1);
            Add(cluster["A"], 5, 6);
            Assert.True(cluster.SuspendCommit());
            // While commits are suspended, Commit leaves the bounds invalid; ResumeCommit then
            // carries out the held commit, giving bounds 0 to 1.
            cluster.Commit();
            Assert.False(cluster.GetTimeAxisBounds().HasValidBounds);
            cluster.ResumeCommit();
            Assert.Equal((true, 0.0, 1.0), cluster.GetTimeAxisBounds().ToTuple());
        }

        [Fact]
        public void IntervalFetchMapsTimesToSurroundingSamples()
        {
            var cluster = NewCluster("P073f", out var time, "A");
            Add(time, 0, 1, 2, 3, 4);
            Add(cluster["A"], 10, 11, 12, 13, 14);
            cluster.Commit();

            // 1.5 lies between the samples at times 1 and 2, and 2.5 lies between those at 2 and
            // 3. The result widens to the sample at or before the start and the one at or after
            // the end: times 1, 2, 3 with values 11, 12, 13.
            var result = cluster.FetchSamplesInIntervalWithTimestamps(new[] { "A" }, new TimeAxisBounds(true, 1.5, 2.5))["A"];

            Assert.Equal(new double[] { 1, 2, 3 }, Doubles(result.Timestamps));
            Assert.Equal(new double[] { 11, 12, 13 }, Doubles(result.Samples));
        }

        [Fact]
        public void LatestSamplesAreThoseNotYetReadByTheClient()
        {
            var cluster = NewCluster("P073g", out var time, "A", "B");
            cluster["A"].Advise("r", null, out var ra);
            cluster["B"].Advise("r", null, out var rb);
            Add(time, 0, 1); Add(cluster["A"], 10, 11); Add(cluster["B"], 20, 21);
            cluster.Commit();
            // This fetch moves reader ra past the two committed samples, so its next latest fetch
            // starts at the third.
            cluster.FetchLatestSamplesWithTimestamps(new[] { Tuple.Create("A", ra) });
            Add(time, 2); Add(cluster["A"], 12); Add(cluster["B"], 22);
            cluster.Commit();

            var latest = cluster.FetchLatestSamplesWithTimestamps(new[] { Tuple.Create("A", ra) })["A"];
            Assert.Equal(new double[] { 12 }, Doubles(latest.Samples));
            Assert.Equal(new double[] { 2 }, Doubles(latest.Timestamps));
            // B's reader has read nothing yet, so A and B cannot share one time axis.
            Assert.Throws<InconsistentNumberOfSamplesException>(() =>
                cluster.FetchLatestSamplesWithTimestamps(new[] { Tuple.Create("A", ra), Tuple.Create("B", rb) }));
        }

        [Fact]
        public void RangeFetchRejectsInvertedRangeAndUnknownStream()
        {
            var cluster = NewCluster("P073h", out var time, "A");
            Add(time, 0, 1, 2);
            Add(cluster["A"], 10, 11, 12);
            cluster.Commit();
            // The range 1 to 9 starts at sample index 1 and is cut at the three committed samples,
            // so it yields 11 and 12; an end before the start throws instead.
            Assert.Equal(new double[] { 11, 12 }, Doubles(cluster.FetchSampleRangeWithTimestamps(new[] { "A" }, 1, 9)["A"].Samples));
            Assert.Throws<InvalidSampleRangeException>(() => cluster.FetchSampleRangeWithTimestamps(new[] { "A" }, 2, 1));
            Assert.Throws<StreamNotFoundException>(() => cluster["X"]);
        }

        [Fact]
        public void CleanupKeepsMinimalHistoryAndUnreadSamples()
        {
            var cluster = NewCluster("P073i", out var time, "A");
            var times = Enumerable.Range(0, 10).Select(i => (double)i).ToArray();
            cluster["A"].Advise("slow", null, out var slow);
            Add(time, times);
            Add(cluster["A"], times);
            cluster.Commit();
            // With samples at times 0 to 9 and a minimal history of 2, cleanup may drop samples
            // before time 9 - 2 = 7.
            cluster.MinimalHistoryDuration = 2;

            cluster.Cleanup();
            // The reader "slow" has read nothing yet, so cleanup keeps every sample and the lower
            // bound stays 0.
            Assert.Equal(0.0, cluster.GetTimeAxisBounds().LowerBound);

            cluster.FetchLatestSamplesWithTimestamps(new[] { Tuple.Create("A", slow) });
            cluster.Cleanup();
            // Once the reader has consumed all ten samples, only the minimal history remains:
            // times 7 to 9.
            Assert.Equal((true, 7.0, 9.0), cluster.GetTimeAxisBounds().ToTuple());
        }

        [Fact]
        public void ClientsAndStreamsNeedValidUniqueNames()
        {
            var cluster = NewCluster("P073j", out _);
            cluster.Advise("cli", null, out _);
            // A second Advise with the same client name throws even though both calls pass a null
            // handler.
            Assert.Throws<ClientAlreadyRegisteredException>(() => cluster.Advise("cli", null, out _));
            Assert.Throws<InvalidClientNameException>(() => cluster.Advise("", null, out _));
            Assert.Throws<InvalidSignalStreamNameException>(() => cluster.AddSignalStream(""));
        }

        [Fact]
        public void DynamicBufferRemovesFromFront()
        {
            var buffer = new DynamicBuffer<int>();
            buffer.Append(1, 2, 3);
            // Removing one element from the front shifts the indexes, so index 0 now holds 2, the
            // size drops from 3 to 2 and index 2 is past the end.
            buffer.RemoveFront(1);
            Assert.Equal(2, buffer.Size);
            Assert.Equal(2, buffer[0]);
            Assert.Throws<IndexOutOfRangeException>(() => buffer[2]);
            // A negative count is rejected as an argument error, unlike an index past the end,
            // which throws IndexOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => buffer.RemoveFront(-1));
        }

        [Fact]
        public void CommitOfATimeAxisWithoutStreamsTakesItsSamples()
        {
            // No stream names are passed, so the cluster holds only its time axis.
            var cluster = NewCluster("P073k", out var time);
            Add(time, 0, 1, 2);
            // With no other streams to limit the count, all three time samples are taken, giving
            // bounds 0 to 2.
            cluster.Commit();
            Assert.Equal((true, 0.0, 2.0), cluster.GetTimeAxisBounds().ToTuple());
        }
    }

    internal static class TimeAxisBoundsTestExtensions
    {
        /// <summary>
        /// Flattens the bounds so that one Assert.Equal checks validity and both ends together.
        /// </summary>
        public static (bool, double, double) ToTuple(this TimeAxisBounds b) => (b.HasValidBounds, b.LowerBound, b.UpperBound);
    }
}
