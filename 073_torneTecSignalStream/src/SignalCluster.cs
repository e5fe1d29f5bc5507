/*
 * Holds a named set of signal streams that share one double-valued time axis, and writes, commits,
 * trims and reads them as a unit. Producers add samples, mark blocks with BeginDataBlock and
 * TerminateDataBlock, and call Commit. Commit moves the same number of uncommitted samples in
 * every stream and the time axis into the committed part, then notifies registered clients.
 * Consumers fetch samples together with the matching slice of the time axis; each fetch suspends
 * commits through a reference count, and a commit requested meanwhile runs when the last
 * suspension ends. Cleanup discards the oldest samples once the time axis spans more than 1.1
 * times the minimal history, and per-stream locks are taken time axis first and released after the
 * streams.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using torneTec.SignalStream.Exceptions;
using torneTec.SignalStream.Helper;
using torneTec.SignalStream.Interfaces;
using torneTec.SignalStream.Interfaces.Internal;

namespace torneTec.SignalStream
{
    using torneTec.SignalStream.Stream;

    /// <summary>
    /// Implements all the cluster-facing interfaces itself, so producers, consumers and
    /// configuration code reach the same dictionaries, locks and commit state through different
    /// views.
    /// </summary>
    internal class SignalCluster : ISignalCluster, ILockSignalCluster, ISignalClusterConfiguration, ISignalClusterConfigurationEvents, ISignalClusterConsumeData, ISignalClusterProvideData, ISignalClusterProvideRange
    #region internal implementation

    {
        /// <summary>
        /// Cleanup starts only once the time axis spans more than this factor times
        /// MinimalHistoryDuration; for a history of 10 the trigger is a span above 11, after which
        /// Cleanup trims back to roughly 10.
        /// </summary>
        private const double CleanupThresholdFactor = 1.1;
        private readonly ICookieMaker cookieMaker;
        private readonly string name = string.Empty;
        /// <summary>
        /// Names of registered clients, kept beside clients so Advise can reject a second
        /// registration under the same name; Unadvise removes the name so it can be used again.
        /// </summary>
        private readonly HashSet<string> knownClientNames = new HashSet<string>();
        /// <summary>
        /// Registered clients keyed by the cookie Advise hands out; Commit notifies every entry
        /// here.
        /// </summary>
        private readonly Dictionary<ClientId, ClusterClientInfo> clients = new Dictionary<ClientId, ClusterClientInfo>();
        /// <summary>
        /// Data streams keyed by name; the time axis is held separately in timeAxis and is never
        /// part of this dictionary.
        /// </summary>
        private readonly Dictionary<string, SignalStream> streams = new Dictionary<string, SignalStream>();
        private double minimalHistoryDuration;
        /// <summary>
        /// Double-valued timestamps shared by all streams; commit, block, cleanup and interval
        /// mapping address streams and time axis by the same sample positions.
        /// </summary>
        private SignalStream timeAxis;
        /// <summary>
        /// True while Commit is running; SuspendCommit refuses to suspend during that window.
        /// </summary>
        private bool committing;
        /// <summary>
        /// Set when Commit is called while commits are suspended; ResumeCommit replays the commit
        /// when the last suspension ends.
        /// </summary>
        private bool pendingCommit;
        /// <summary>
        /// Derived from MinimalHistoryDuration by its setter; stays zero until that property is
        /// set.
        /// </summary>
        private double cleanupThreshold;
        /// <summary>
        /// Guards commitEnabled, committing, pendingCommit and the suspension count.
        /// </summary>
        private readonly object commitSuspendedMutex = new object();
        /// <summary>
        /// Number of outstanding successful SuspendCommit calls; commits stay disabled until it
        /// returns to zero.
        /// </summary>
        private int suspendCommitRecerenceCount;
        /// <summary>
        /// The recursion policy lets a thread that already holds this lock take it again.
        /// </summary>
        private readonly ReaderWriterLockSlim clusterLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        private bool commitEnabled = true;
        /// <summary>
        /// Written through the public setter and read back only through the
        /// ISignalClusterConfiguration view.
        /// </summary>
        private string platformContext;

        /// <summary>
        /// Rejects a null or empty name with InvalidSignalClusterNameException before anything is
        /// stored.
        /// </summary>
        public SignalCluster(string name, ICookieMaker cookieMaker)
        {
            if (IsValidClusterName(name))
            {
                this.name = name;
            }
            else
            {
                throw new InvalidSignalClusterNameException();
            }
            this.cookieMaker = cookieMaker;
        }

        public string PlatformContext
        {
            set
            {
                platformContext = value;
            }
        }

        /// <summary>
        /// Exposes the cluster lock so callers can hold it across several calls; each Enter must be
        /// paired with the matching Exit on the same thread.
        /// </summary>
        public void EnterReadLock()
        {
            clusterLock.EnterReadLock();
        }

        public void ExitReadLock()
        {
            clusterLock.ExitReadLock();
        }

        public void EnterWriteLock()
        {
            clusterLock.EnterWriteLock();
        }

        public void ExitWriteLock()
        {
            clusterLock.ExitWriteLock();
        }

        private static bool IsValidClusterName(string name)
        {
            return !string.IsNullOrEmpty(name);
        }

        /// <summary>
        /// Takes both locks of the time axis and then of each stream in dictionary order;
        /// UnlockStreamsFull releases the streams first and the time axis last.
        /// </summary>
        private void LockStreamsFull()
        {
            timeAxis.LockCommitted();
            timeAxis.LockUncommitted();
            foreach (var stream in streams.Values)
            {
                stream.LockCommitted();
                stream.LockUncommitted();
            }
        }

        private void UnlockStreamsFull()
        {
            foreach (var stream in streams.Values)
            {
                stream.UnlockCommitted();
                stream.UnlockUncommitted();
            }
            timeAxis.UnlockCommitted();
            timeAxis.UnlockUncommitted();
        }

        /// <summary>
        /// Locks only the uncommitted part, time axis first; used by operations that change
        /// uncommitted data or trim samples, paired with UnlockStreamsUncommitted.
        /// </summary>
        private void LockStreamsUncommitted()
        {
            timeAxis.LockUncommitted();
            foreach (var stream in streams.Values)
            {
                stream.LockUncommitted();
            }
        }

        private void UnlockStreamsUncommitted()
        {
            foreach (var stream in streams.Values)
            {
                stream.UnlockUncommitted();
            }
            timeAxis.UnlockUncommitted();
        }

        /// <summary>
        /// Locks the committed part, time axis first; Commit takes these only while it already
        /// holds the uncommitted locks.
        /// </summary>
        private void LockStreamsCommitted()
        {
            timeAxis.LockCommitted();
            foreach (var stream in streams.Values)
            {
                stream.LockCommitted();
            }
        }

        private void UnlockStreamsCommitted()
        {
            foreach (var stream in streams.Values)
            {
                stream.UnlockCommitted();
            }
            timeAxis.UnlockCommitted();
        }

        #endregion internal implementation

        #region ISignalCluster members

        /// <inheritdoc />
        public double MinimalHistoryDuration
        {
            get
            {
                return minimalHistoryDuration;
            }
            set
            {
                // Setting 10 gives a cleanup threshold of 11 through the 1.1 factor.
                minimalHistoryDuration = value;
                cleanupThreshold = value * CleanupThresholdFactor;
            }
        }

        /// <inheritdoc />
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <inheritdoc />
        public IEnumerable<ISignalStream> Streams
        {
            get
            {
                // Returns the dictionary's live value collection, so it reflects later additions
                // and removals and never contains the time axis.
                return streams.Values;
            }
        }

        /// <inheritdoc />
        string ISignalClusterConfiguration.PlatformContext
        {
            get
            {
                return platformContext;
            }
        }

        /// <inheritdoc />
        public ISignalStream this[string streamName]
        {
            get
            {
                // Unknown names raise StreamNotFoundException instead of the dictionary's
                // KeyNotFoundException.
                if (streams.ContainsKey(streamName))
                {
                    return streams[streamName];
                }
                throw new StreamNotFoundException();
            }
        }

        #endregion ISignalCluster members

        #region data production

        /// <inheritdoc />
        public ISignalStream AddSignalStream(string name)
        {
            // The name is passed by ref, so the form written back by IsValidStreamName is what
            // gets stored and reported in the creation event.
            if (SignalStream.IsValidStreamName(ref name))
            {
                // Each new stream gets its own DefaultCookieMaker rather than the cluster's
                // cookieMaker.
                var stream = new SignalStream(new DefaultCookieMaker())
                {
                    Name = name
                };
                AddSignalStream(stream);

                FireSignalStreamCreated(name);
                return stream;
            }
            throw new InvalidSignalStreamNameException();
        }

        /// <inheritdoc />
        public ISignalStream AddTimeAxis()
        {
            // The stored name is prefixed with the cluster name, while the creation event reports
            // just TimeAxis.
            SignalStream stream = new SignalStream(new DefaultCookieMaker())
            {
                Name = $"{name}.TimeAxis"
            };
            timeAxis = stream;
            // One double per sample with a single dimension of size one, which is how
            // GetTimeAxisBounds and Cleanup read the samples back as timestamps.
            timeAxis.Configure(Common.DataTypes.BaseType.Double, 1, new SignalDimensions(new uint[] { 1 }));

            FireSignalStreamCreated("TimeAxis");
            return stream;
        }

        /// <inheritdoc />
        public void AddSignalStream(SignalStream stream)
        {
            // Null is ignored; a stream with an existing name replaces that entry, and unlike the
            // string overload no creation event is raised.
            if (stream != null)
            {
                var streamName = stream.Name;
                if (streams.ContainsKey(streamName))
                {
                    streams.Remove(streamName);
                }
                streams.Add(streamName, stream);
                stream.ParentCluster = this;
            }
        }

        public void AddTimeAxis(SignalStream timeAxis)
        {
            if (timeAxis != null)
            {
                // A time axis whose base type is not Double is ignored without error, leaving any
                // current time axis in place; only null throws.
                if (timeAxis.BaseType == Common.DataTypes.BaseType.Double)
                {
                    this.timeAxis = timeAxis;
                    timeAxis.ParentCluster = this;
                }
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        /// <inheritdoc />
        public void Advise(string clientName, ISignalClusterEvents callback, out ClientId cookie)
        {
            // The name is validated by ref, so the normalized form is what is checked for
            // duplicates and stored.
            if (ClientNameHelper.IsValidClientName(ref clientName))
            {

                if (!knownClientNames.Contains(clientName))
                {
                    // Each client gets a fresh cookie from the cluster's cookie maker; that cookie
                    // is the key Unadvise expects.
                    var cookieValue = cookieMaker.NextCookie;
                    var cli = new ClusterClientInfo(cookieValue, clientName, callback);

                    clients[cookieValue] = cli;
                    knownClientNames.Add(clientName);
                    cookie = cookieValue;
                }
                else
                {
                    throw new ClientAlreadyRegisteredException();
                }

            }
            else
            {
                throw new InvalidClientNameException();
            }
        }

        /// <inheritdoc />
        public void Unadvise(ClientId cookie)
        {
            // An unknown cookie does nothing; otherwise both the client entry and its name are
            // dropped, so the name can register again.
            if (clients.ContainsKey(cookie))
            {
                var cli = clients[cookie];
                clients.Remove(cookie);
                _ = knownClientNames.Remove(cli.Name);
            }
        }

        /// <inheritdoc />
        public bool ContainsStream(string streamName)
        {
            return streams.ContainsKey(streamName);
        }

        /// <inheritdoc />
        public ISignalStream GetTimeAxis()
        {
            return timeAxis;
        }

        /// <inheritdoc />
        public void RemoveSignalStream(ISignalStream stream)
        {
            if (stream != null)
            {
                // Removal goes by the stream's configured name through the string overload.
                RemoveSignalStream(((ISignalStreamConfiguration)stream).Name);
            }
        }

        /// <inheritdoc />
        public void RemoveSignalStream(string streamName)
        {
            // Null or unknown names do nothing; otherwise the stream is detached, removed,
            // disposed and only then reported in the deletion event.
            if ((streamName != null) && (streams.ContainsKey(streamName)))
            {
                var stream = streams[streamName];
                stream.ParentCluster = null;
                _ = streams.Remove(streamName);
                stream.Dispose();

                FireSignalStreamDeleted(streamName);
            }
        }

        /// <inheritdoc />
        public void RemoveTimeAxis()
        {
            // The deletion event is raised even when no time axis was set.
            if (timeAxis != null)
            {
                timeAxis.ParentCluster = null;
                timeAxis.Dispose();
            }
            timeAxis = null;

            FireSignalStreamDeleted("TimeAxis");
        }

        /// <inheritdoc />
        public void Reset()
        {
            // Needs a time axis, since LockStreamsFull touches it first; every lock is held while
            // the time axis and all streams are reset, and the finally block releases them if a
            // reset throws.
            lock (this)
            {
                try
                {
                    LockStreamsFull();
                    timeAxis.Reset();
                    foreach (var stream in streams.Values)
                    {
                        stream.Reset();
                    }
                }
                finally
                {
                    UnlockStreamsFull();
                }
            }
        }
        #endregion data production

        #region client notification

        /// <inheritdoc />
        public event EventHandler<SignalStreamCreationEventArgs> SignalStreamCreated;
        /// <inheritdoc />
        public event EventHandler<SignalStreamDeletionEventArgs> SignalStreamDeleted;

        /// <summary>
        /// Fire the <see cref="SignalStreamCreated"/> event.
        /// </summary>
        /// <param name="streamName">The name of the created signal stream</param>
        protected void FireSignalStreamCreated(string streamName)
        {
            SignalStreamCreated?.Invoke(this,
                new SignalStreamCreationEventArgs()
                {
                    ParentCluster = this.name,
                    StreamName = streamName
                });
        }

        /// <summary>
        /// Fire the <see cref="SignalStreamDeleted"/> event.
        /// </summary>
        /// <param name="streamName">The name of the deleted signal stream</param>
        protected void FireSignalStreamDeleted(string streamName)
        {
            SignalStreamDeleted?.Invoke(this,
                new SignalStreamDeletionEventArgs()
                {
                    ParentCluster = this.name,
                    StreamName = streamName
                });
        }

        #endregion client notification

        #region consumer data access

        /// <inheritdoc />
        public IDictionary<string, IFetchResult> FetchCachedSamplesWithTimestamps(IReadOnlyCollection<string> signalsToFetch)
        {
            var result = new Dictionary<string, IFetchResult>();
            // An empty request returns an empty dictionary without suspending commits or touching
            // the time axis.
            if (signalsToFetch.Count > 0)
            {
                bool suspended = false;
                try
                {
                    // Holds off commits between reading the time axis and the streams; if a commit
                    // is already running the suspension fails and the read goes ahead, and only a
                    // successful suspension is resumed in the finally block.
                    suspended = SuspendCommit();
                    using (var timeAxisFetchResult = new TimeAxisFetchResult())
                    {
                        // The time axis is fetched once, and each stream's result receives a
                        // Share() of that single fetch; the using block disposes the source after
                        // the loop.
                        timeAxis.FetchCachedSamples(timeAxisFetchResult);
                        foreach (var streamName in signalsToFetch)
                        {
                            var fetchResult = new FetchResultWithTimestamps();
                            ((ISignalStreamConsumeDataInternal)this[streamName]).FetchCachedSamples(fetchResult);
                            fetchResult.TimeAxis = timeAxisFetchResult.Share();
                            result[streamName] = fetchResult;
                        }
                    }
                }
                finally
                {
                    if (suspended)
                    {
                        ResumeCommit();
                    }
                }
            }

            return result;
        }

        /// <inheritdoc />
        public IDictionary<string, IFetchResult> FetchLatestSamplesWithTimestamps(IReadOnlyCollection<Tuple<string, ClientId>> signalsToFetch)
        {
            var result = new Dictionary<string, IFetchResult>();
            if (signalsToFetch.Count > 0)
            {
                bool suspended = false;
                try
                {
                    suspended = SuspendCommit();

                    // Each requested stream reports the range of latest samples for its client;
                    // the time axis is fetched over the first range, so all ranges must agree.
                    var ranges = signalsToFetch.Select(kvp => ((ISignalStreamConsumeDataInternal)this[kvp.Item1]).GetLatestSamplesRange(kvp.Item2));
                    // For example, ranges with Begin 10 and End 20 for every stream pass; one
                    // stream at Begin 12 fails the check and InconsistentNumberOfSamplesException
                    // is thrown.
                    if (ranges.Count() == 1 || ranges.Skip(1).All(r => r.Equals(ranges.First())))
                    {
                        using (var timeAxisFetchResult = new TimeAxisFetchResult())
                        {
                            timeAxis.FetchSampleRange(ranges.First().Begin, ranges.First().End, timeAxisFetchResult);
                            foreach (var kvp in signalsToFetch)
                            {
                                var fetchResult = new FetchResultWithTimestamps();
                                ((ISignalStreamConsumeDataInternal)this[kvp.Item1]).FetchLatestSamples(kvp.Item2, fetchResult);
                                fetchResult.TimeAxis = timeAxisFetchResult.Share();
                                result[kvp.Item1] = fetchResult;
                            }
                        }
                    }
                    else
                    {
                        throw new InconsistentNumberOfSamplesException();
                    }
                }
                finally
                {
                    if (suspended)
                    {
                        ResumeCommit();
                    }
                }
            }

            return result;
        }

        /// <inheritdoc />
        public IDictionary<string, IFetchResult> FetchSampleRangeWithTimestamps(IReadOnlyCollection<string> signalsToFetch, ulong rangeStart, ulong rangeEnd)
        {
            var result = new Dictionary<string, IFetchResult>();
            if (signalsToFetch.Count > 0)
            {
                bool suspended = false;
                try
                {
                    suspended = SuspendCommit();

                    // The requested window is clipped per stream and for the time axis, then
                    // intersected: actual ranges 5 to 50 and 10 to 40 with a time axis of 0 to 60
                    // give begin 10 and end 40, so every result covers the same indices.
                    var ranges = signalsToFetch.Select(name => streams[name].GetActualSampleRange(rangeStart, rangeEnd)).Concat(new[]
                    {
                        timeAxis.GetActualSampleRange(rangeStart, rangeEnd)
                    });

                    var begin = ranges.Max(r => r.Begin);
                    var end = ranges.Min(r => r.End);

                    // Equal begin and end are accepted; an intersection where end falls below
                    // begin throws InvalidSampleRangeException.
                    if (end >= begin)
                    {
                        using (var timeaxisFetchResult = new TimeAxisFetchResult())
                        {
                            timeAxis.FetchSampleRange(begin, end, timeaxisFetchResult);
                            foreach (var streamName in signalsToFetch)
                            {
                                var fetchResult = new FetchResultWithTimestamps();
                                ((ISignalStreamConsumeDataInternal)this[streamName]).FetchSampleRange(begin, end, fetchResult);
                                fetchResult.TimeAxis = timeaxisFetchResult.Share();
                                result[streamName] = fetchResult;
                            }
                        }
                    }
                    else
                    {
                        throw new InvalidSampleRangeException();
                    }
                }
                finally
                {
                    if (suspended)
                    {
                        ResumeCommit();
                    }
                }
            }

            return result;
        }

        /// <inheritdoc />
        public IDictionary<string, IFetchResult> FetchSamplesInIntervalWithTimestamps(IReadOnlyCollection<string> signalsToFetch, TimeAxisBounds bounds, bool includeSurroundingSamples = false)
        {
            var result = new Dictionary<string, IFetchResult>();
            if (signalsToFetch.Count > 0)
            {
                bool suspended = false;
                try
                {
                    suspended = SuspendCommit();

                    // Timestamps are converted to sample indices on the time axis, and those same
                    // indices are then used for every stream.
                    var sampleRange = MapTimeIntervalToIndices(bounds.LowerBound, bounds.UpperBound, includeSurroundingSamples);
                    // Unlike the index-range fetch, this needs Begin strictly below End.
                    if (sampleRange.Begin < sampleRange.End)
                    {
                        using (var timeaxisFetchResult = new TimeAxisFetchResult())
                        {
                            timeAxis.FetchSampleRange(sampleRange.Begin, sampleRange.End, timeaxisFetchResult);
                            foreach (var streamName in signalsToFetch)
                            {
                                var fetchResult = new FetchResultWithTimestamps();
                                ((ISignalStreamConsumeDataInternal)this[streamName]).FetchSampleRange(sampleRange.Begin, sampleRange.End, fetchResult);
                                fetchResult.TimeAxis = timeaxisFetchResult.Share();
                                result[streamName] = fetchResult;
                            }
                        }
                    }
                    else
                    {
                        throw new InvalidSampleRangeException();
                    }
                }
                finally
                {
                    if (suspended)
                    {
                        ResumeCommit();
                    }
                }
            }

            return result;
        }

        public TimeAxisBounds GetTimeAxisBounds()
        {
            // Reinterprets the raw bytes of the first and last time-axis samples as doubles; with
            // no time axis or no cached samples the bounds are flagged invalid with -1 for both
            // ends.
            if (timeAxis != null && timeAxis.GetNumberOfCachedSamples() > 0)
            {
                return new TimeAxisBounds(true, MemoryMarshal.Cast<byte, double>((Span<byte>)timeAxis.GetFirstSampleValue())[0],
                    MemoryMarshal.Cast<byte, double>((Span<byte>)timeAxis.GetLastSampleValue())[0]);
            }
            else
            {
                return new TimeAxisBounds(false, -1, -1);
            }

        }

        #endregion consumer data access

        #region dirty state handling

        /// <inheritdoc />
        public void BeginDataBlock()
        {
            // Runs the block start on the time axis and every stream under the write lock through
            // CreateBlockInfo.
            CreateBlockInfo(s => s.BeginDataBlock());
        }

        /// <inheritdoc />
        public void TerminateDataBlock()
        {
            CreateBlockInfo(s => s.TerminateDataBlock());
        }

        /// <inheritdoc />
        public void Cleanup()
        {
            // Runs only with a non-empty time axis whose span exceeds cleanupThreshold, so a span
            // just past the minimal history leaves the data untouched.
            if (timeAxis != null && timeAxis.GetNumberOfCachedSamples() > 0)
            {
                var timeAxisDuration = GetTimeAxisDuration();
                if (timeAxisDuration > cleanupThreshold)
                {
                    EnterWriteLock();
                    LockStreamsUncommitted();
                    try
                    {
                        // No stream may lose samples its readers have not consumed yet, so the
                        // discard count is capped by the smallest oldest read position across
                        // streams.
                        var mostOutdatedPosition = streams.Values.Min(s => s.GetOldestSampleReadPosition());
                        ReadOnlySequence<byte> buffer = timeAxis.GetInternalBuffer();
                        // Reads timestamp number bi of the buffer, counted from the first sample
                        // the buffer holds.
                        double elementAt(ReadOnlySequence<byte> s, ulong bi) => BitConverter.ToDouble(s.Slice((long)bi * sizeof(double), sizeof(double)).ToArray(), 0);
                        ulong numberOfTimestamps(ReadOnlySequence<byte> s) => s.TotalLength() / sizeof(double);

                        // Worked example: minimal history 10, timestamps 0 to 12 in steps of 1,
                        // FirstSample 100, oldest read position 200. The span 12 exceeds 11,
                        // threshold is 2, so the target timestamp is 0 + 2.
                        var threshold = timeAxisDuration - minimalHistoryDuration;
                        var conditionalTimestamp = BitConverter.ToDouble(buffer.Slice(0, sizeof(double)).ToArray(), 0) + threshold;
                        // Index of the first timestamp at or above the target; index 2 in the
                        // example.
                        var (isGreater, discardCount) = FindFirstIndexGreaterThan(buffer, conditionalTimestamp);
                        if (isGreater)
                        {
                            // FirstSample converts between buffer-relative indices and absolute
                            // read positions: min(2 + 100, 200) - 100 gives 2 in the example.
                            var noOfElementsToDiscard = Math.Min(discardCount + timeAxis.FirstSample, mostOutdatedPosition) - timeAxis.FirstSample;
                            // Backs off one sample at a time while the remaining span would fall
                            // below the minimal history; in the example 12 - 2 = 10 is not below
                            // 10, so 2 samples go, leaving timestamps 2 to 12.
                            for (; noOfElementsToDiscard > 0 && elementAt(buffer, numberOfTimestamps(buffer) - 1) - elementAt(buffer, noOfElementsToDiscard) < minimalHistoryDuration; noOfElementsToDiscard--)
                            { }
                            foreach (var stream in streams.Values)
                            {
                                // Streams and time axis drop the same count so their indices stay
                                // aligned; the checked cast throws OverflowException if the count
                                // exceeds uint.
                                stream.DiscardOldestSamples(checked((uint)noOfElementsToDiscard));
                            }
                            timeAxis.DiscardOldestSamples(checked((uint)noOfElementsToDiscard));
                        }
                    }
                    finally
                    {
                        UnlockStreamsUncommitted();
                        ExitWriteLock();
                    }
                }
            }
        }

        /// <inheritdoc />
        public void Commit()
        {
            if (timeAxis != null)
            {
                bool doCommit = false;
                lock (commitSuspendedMutex)
                {
                    // Reads and claims the commit under the mutex, so SuspendCommit either sees
                    // committing and fails or has already disabled commits before this check.
                    doCommit = commitEnabled;
                    committing = doCommit;
                }
                if (doCommit)
                {
                    var notifications = new List<DeferredNotificationInfo>();
                    EnterWriteLock();
                    LockStreamsUncommitted();
                    try
                    {
                        // Commits only as many samples as every stream and the time axis have
                        // ready: uncommitted counts of 5 on the time axis and 3 and 4 on two
                        // streams commit 3 everywhere. With no streams, DefaultIfEmpty falls back
                        // to the time-axis count.
                        var minCount = Math.Min(timeAxis.GetNumberOfUncommittedSamples(), streams.Values.Select(s => s.GetNumberOfUncommittedSamples()).DefaultIfEmpty(timeAxis.GetNumberOfUncommittedSamples()).Min());
                        // Committed locks are taken while the uncommitted locks are still held,
                        // and released before them.
                        LockStreamsCommitted();
                        try
                        {
                            foreach (var stream in streams.Values)
                            {
                                notifications.AddRange(stream.CommitEx(minCount));
                            }
                            notifications.AddRange(timeAxis.CommitEx(minCount));
                        }
                        finally
                        {
                            UnlockStreamsCommitted();
                        }
                    }
                    finally
                    {
                        UnlockStreamsUncommitted();
                        ExitWriteLock();
                    }
                    // Notifications are delivered only after every lock is released, so client
                    // callbacks run without the cluster or stream locks held.
                    foreach (var notification in notifications)
                    {
                        notification.Client.NotifySignalStreamChanged((uint)notification.NumberOfSamples, notification.Stream);
                    }

                    // After the per-stream notifications, each registered client also receives one
                    // cluster-wide change notice.
                    foreach (var ci in clients.Values)
                    {
                        ci.NotifySignalClusterChanged(this);
                    }

                    committing = false;
                }
                else
                {
                    // While commits are suspended the request is remembered rather than dropped,
                    // and ResumeCommit replays it.
                    pendingCommit = true;
                }
            }
            else
            {
                throw new MissingTimeAxisException();
            }
        }

        public bool IsCommitSuspended()
        {
            lock (commitSuspendedMutex)
            {
                return !commitEnabled;
            }
        }

        public bool SuspendCommit()
        {
            bool result = true;
            lock (commitSuspendedMutex)
            {
                // A running commit blocks suspension; the false result tells the caller not to
                // call ResumeCommit.
                if (committing)
                {
                    result = false;
                }
                else
                {
                    commitEnabled = false;
                    // Suspensions nest: two concurrent fetches raise the count to 2, and commits
                    // stay disabled until both have resumed.
                    suspendCommitRecerenceCount++;
                }
            }
            return result;
        }

        public void ResumeCommit()
        {
            bool doCommit = false;
            lock (commitSuspendedMutex)
            {
                // Must only follow a SuspendCommit that returned true, or the count falls out of
                // step with the suspensions.
                suspendCommitRecerenceCount--;
                if (suspendCommitRecerenceCount == 0)
                {
                    commitEnabled = true;
                    if (pendingCommit)
                    {
                        pendingCommit = false;
                        doCommit = true;
                    }
                }
            }
            // The deferred commit runs after the mutex has been released.
            if (doCommit)
            {
                Commit();
            }
        }
        /// <summary>
        /// Linear scan returning the first index whose value is at or above conditionalValue, or
        /// (false, 0) when there is none.
        /// </summary>
        private static (bool hasSucceeded, ulong index) FindFirstIndexGreaterThan(ReadOnlySpan<double> values, double conditionalValue)
        {
            for (uint i = 0; i < values.Length; i++)
            {
                if (values[(int)i] >= conditionalValue)
                {
                    return (true, i);
                }
            }
            return (false, 0);
        }

        /// <summary>
        /// Reads each segment of the byte sequence as doubles and offsets a hit by the number of
        /// doubles in earlier segments, so the index is relative to the whole sequence.
        /// </summary>
        private static (bool hasSucceeded, ulong index) FindFirstIndexGreaterThan(ReadOnlySequence<byte> values, double conditionalValue)
        {
            ulong mbOffset = 0;
            foreach (ReadOnlyMemory<byte> mb in values)
            {
                var castedValues = MemoryMarshal.Cast<byte, double>(mb.Span);
                for (uint i = 0; i < castedValues.Length; i++)
                {
                    var (hasSucceeded, index) = FindFirstIndexGreaterThan(castedValues, conditionalValue);
                    if (hasSucceeded)
                    {
                        return (hasSucceeded, index + mbOffset);
                    }
                }
                mbOffset += (ulong)castedValues.Length;
            }
            return (false, 0);
        }

        /// <summary>
        /// Applies exec to the time axis and then to every stream while holding the cluster write
        /// lock and all uncommitted locks; throws MissingTimeAxisException when no time axis is
        /// set.
        /// </summary>
        private void CreateBlockInfo(Action<SignalStream> exec)
        {
            if (timeAxis != null)
            {
                EnterWriteLock();
                LockStreamsUncommitted();
                try
                {
                    exec(timeAxis);
                    foreach (var stream in streams.Values)
                    {
                        exec(stream);
                    }
                }
                finally
                {
                    UnlockStreamsUncommitted();
                    ExitWriteLock();
                }
            }
            else
            {
                throw new MissingTimeAxisException();
            }
        }

        /// <summary>
        /// With no cached samples GetTimeAxisBounds yields -1 for both ends, so the duration is 0.
        /// </summary>
        private double GetTimeAxisDuration()
        {
            double start;
            double end;
            (_, start, end) = GetTimeAxisBounds();
            return end - start;
        }

        /// <summary>
        /// Holds the cluster write lock for the whole mapping. Timestamps are expected in ascending
        /// order, as the binary searches below assume.
        /// </summary>
        public SampleRange MapTimeIntervalToIndices(double intervalStart, double intervalEnd, bool includeSurroundingSamples = false)
        {
            if (timeAxis != null)
            {
                EnterWriteLock();
                try
                {
                    var range = new SampleRange()
                    {
                        Begin = 0,
                        End = 0
                    };
                    var buffer = timeAxis.GetInternalBuffer();

                    // simple - all of the samples are within a single memory block:
                    if (buffer.IsSingleSegment)
                    {
                        var memorySpan = buffer.First;
                        var values = MemoryMarshal.Cast<byte, double>(memorySpan.Span);
                        // Worked example with values 0, 1, 2, 3, 4, start 1.5 and end 3.2: the
                        // last value at or below 1.5 is at index 1, and the first at or above 3.2
                        // is at index 4.
                        var startIndexFirst = SearchLastLessOrEqual(values, intervalStart);
                        var endIndexFirst = SearchFirstGreaterOrEqual(values, intervalEnd);
                        // So Begin is 1 and End is 4 + 1 = 5; a start below all values gives Begin
                        // 0, and an end above all values gives End equal to the count.
                        range.Begin = (uint)((startIndexFirst != -1) ? startIndexFirst : 0);
                        range.End = (uint)((endIndexFirst != -1) ? endIndexFirst + 1 : values.Length);
                        // Widens by one sample on each side where room remains; in the example
                        // Begin drops to 0 and End stays 5, because 5 is not below the last index
                        // 4.
                        if (includeSurroundingSamples)
                        {
                            range.Begin -= range.Begin > 0 ? 1UL : 0UL;
                            range.End += range.End < (uint)(values.Length - 1) ? 1UL : 0UL;
                        }
                        return range;
                    }
                    else // more complex - we've got to iterate over multiple segments:
                    {
                        // let's determine the start of the period
                        ulong begin = 0;
                        var position = buffer.Start;
                        // Finds the segment holding the start: if the match is the last value of a
                        // segment and the next segment's first value is also at or below the
                        // start, the search moves on and adds the skipped segment's length to
                        // begin.
                        while (buffer.TryGet(ref position, out var firstMemory, true))
                        {
                            var values = MemoryMarshal.Cast<byte, double>(firstMemory.Span);
                            var startIndexFirst = SearchLastLessOrEqual(values, intervalStart);
                            // No value at or below the start in this segment, so the range begins
                            // at the first sample.
                            if (startIndexFirst == -1)
                            {
                                range.Begin = 0;
                                break;
                            }
                            else if (startIndexFirst == (values.Length - 1))
                            {
                                // TryGet with advance set to false only peeks at the next segment;
                                // the loop's own TryGet moves on to it.
                                if (buffer.TryGet(ref position, out var nextMemory, false) && MemoryMarshal.Cast<byte, double>(nextMemory.Span)[0] <= intervalStart)
                                {
                                    begin += (ulong)firstMemory.Length / sizeof(double);
                                    continue;
                                }
                                else
                                {
                                    range.Begin = (ulong)startIndexFirst + begin;
                                    break;
                                }
                            }
                            else
                            {
                                range.Begin = (ulong)startIndexFirst + begin;
                                break;
                            }
                        }
                        // now we can skip the first samples
                        ulong numberOfSkippedSamples = 0;
                        // Rewinds and skips whole segments that end at or before begin, so the
                        // search for the end starts in the segment that holds the start.
                        position = buffer.Start;
                        while (buffer.TryGet(ref position, out var skipMemory, false))
                        {
                            if (numberOfSkippedSamples + (ulong)skipMemory.Length / sizeof(double) > begin)
                            {
                                break;
                            }
                            numberOfSkippedSamples += (ulong)skipMemory.Length / sizeof(double);
                            // Peeks first and advances only once the segment is known to be
                            // skipped.
                            _ = buffer.TryGet(ref position, out _, true);
                        }

                        // now let's evaluate remaining values:
                        begin = numberOfSkippedSamples;
                        bool found = false;
                        while (buffer.TryGet(ref position, out var nextMemory, true))
                        {
                            var values = MemoryMarshal.Cast<byte, double>(nextMemory.Span);
                            // First index at or above the end value in this segment; begin turns
                            // it into a whole-buffer index, plus one as in the single-segment
                            // path.
                            var foundFirst = SearchFirstGreaterOrEqual(values, intervalEnd);
                            if (foundFirst == -1)
                            {
                                // No match and no further segment, so End covers every sample.
                                if (position.Equals(buffer.End))
                                {
                                    range.End = buffer.TotalLength() / sizeof(double);
                                    found = true;
                                    break;
                                }
                                begin += (ulong)nextMemory.Length / sizeof(double);
                            }
                            else
                            {
                                range.End = (ulong)foundFirst + begin + 1;
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            range.End = begin - 1;
                        }
                    }
                    // Same one-sample widening as the single-segment path, bounded by the total
                    // sample count.
                    if (includeSurroundingSamples)
                    {
                        range.Begin -= range.Begin > 0 ? 1UL : 0UL;
                        range.End += range.End < ((uint)(buffer.Length / sizeof(double)) - 1) ? 1UL : 0UL;
                    }
                    return range;
                }
                finally
                {
                    ExitWriteLock();
                }
            }
            else
            {
                throw new MissingTimeAxisException();
            }
        }
        #endregion dirty state handling

        #region "wrapper" for native search algorithm
        /// <summary>
        /// Leaf test for SearchLastLessOrEqual on two adjacent indices: returns from when the value
        /// lies in [values[from], values[to]), to when it is at or above values[to], otherwise -1.
        /// </summary>
        private static unsafe int SearchConditionLessOrEqual(IntPtr values, int numberOfValues, double searchValue, int from, int to)
        {
            var typedValues = (double*)values;
            if (searchValue >= typedValues[from] && searchValue < typedValues[to])
            {
                return from;
            }
            else if (searchValue >= typedValues[to])
            {
                return to;
            }
            return -1;
        }

        /// <summary>
        /// Leaf test for SearchFirstGreaterOrEqual: returns from when the value is at or below
        /// values[from], to when it lies in (values[from], values[to]], to + 1 when it is above
        /// both and another value exists, otherwise -1.
        /// </summary>
        private static unsafe int SearchConditionGreaterOrEqual(IntPtr values, int numberOfValues, double searchValue, int from, int to)
        {
            var typedValues = (double*)values;
            if (searchValue <= typedValues[from])
            {
                return from;
            }
            else if (searchValue > typedValues[from] && searchValue <= typedValues[to])
            {
                return to;
            }
            else if ((to + 1) < numberOfValues)
            {
                return to + 1;
            }
            return -1;
        }
        /// <summary>
        /// Recursive binary search over ascending doubles: it halves [from, to] until at most two
        /// indices remain, then lets condition choose; an exact hit on the middle value returns
        /// that index at once. An empty input returns -1 before any value is read.
        /// </summary>
        private static unsafe int Search(double* values, int numberOfValues, double searchValue, int from, int to, Func<IntPtr, int, double, int, int, int> condition)
        {
            if (numberOfValues == 0)
            {
                return -1;
            }
            if ((to - from) <= 1)
            {
                return condition((IntPtr)values, numberOfValues, searchValue, from, to);
            }
            // Searching 1.5 in 0, 1, 2, 3, 4: index 2 holds 2, so the search recurses into 0..2;
            // index 1 then holds 1, so it recurses into 1..2, where the leaf test returns 1.
            var middle = from + ((to - from) / 2);
            if (searchValue < values[middle])
            {
                return Search(values, numberOfValues, searchValue, from, middle, condition);
            }
            else if (searchValue > values[middle])
            {
                return Search(values, numberOfValues, searchValue, middle, to, condition);
            }
            else
            {
                return middle;
            }
        }

        private static unsafe int SearchLastLessOrEqual(ReadOnlySpan<double> values, double searchValue)
        {
            // Pins the span so its address stays fixed while Search reads through the raw pointer;
            // to starts at Length - 1, which is -1 for an empty span and is caught by the empty
            // check in Search.
            fixed (double* pin = &MemoryMarshal.GetReference(values))
            {
                return Search(pin, values.Length, searchValue, 0, values.Length - 1, SearchConditionLessOrEqual);
            }
        }
        /// <summary>
        /// Same pinning, with the greater-or-equal leaf test, used to find where an interval ends.
        /// </summary>
        private static unsafe int SearchFirstGreaterOrEqual(ReadOnlySpan<double> values, double searchValue)
        {
            fixed (double* pin = &MemoryMarshal.GetReference(values))
            {
                return Search(pin, values.Length, searchValue, 0, values.Length - 1, SearchConditionGreaterOrEqual);
            }
        }

        #endregion "wrapper" for native search algorithm
    }
}
