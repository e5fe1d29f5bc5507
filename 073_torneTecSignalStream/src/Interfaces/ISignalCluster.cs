/*
 * Declares the signal cluster contract as separate role interfaces (configuration, configuration
 * events, data provision, data consumption and range fetch) that ISignalCluster joins under one
 * name, together with its streams and its history duration. Fetch methods return results keyed by
 * signal name. Each result is an IFetchResult whose pooled buffers are returned on Dispose.
 */
using System;
using System.Collections.Generic;

namespace torneTec.SignalStream.Interfaces
{
    /// <summary>
    /// Callback a cluster client passes to Advise; ClusterClientInfo forwards each change
    /// notification to it and skips a null callback.
    /// </summary>
    public interface ISignalClusterEvents
    {
        void SignalClusterChanged(ISignalCluster cluster);
    }

    public interface ILockSignalCluster
    {
        void EnterReadLock();
        void ExitReadLock();
        void EnterWriteLock();
        void ExitWriteLock();
    }

    public interface ISignalClusterConfiguration
    {
        string PlatformContext { get; }
        ISignalStream AddTimeAxis();
        ISignalStream AddSignalStream(string name);
    }

    public interface ISignalClusterConfigurationEvents
    {
        event EventHandler<SignalStreamCreationEventArgs> SignalStreamCreated;
        event EventHandler<SignalStreamDeletionEventArgs> SignalStreamDeleted;
    }

    public interface ISignalClusterProvideData
    {
        void Commit();
        bool SuspendCommit();
        void ResumeCommit();
        void Cleanup();
    }

    public interface ISignalClusterConsumeData
    {
        /// <summary>
        /// The cookie returned here identifies the client for Unadvise.
        /// </summary>
        void Advise(string clientName, ISignalClusterEvents callback, out ClientId cookie);
        void Unadvise(ClientId cookie);
        IDictionary<string, IFetchResult> FetchCachedSamplesWithTimestamps(IReadOnlyCollection<string> signalsToFetch);
        /// <summary>
        /// Each tuple pairs a signal name with a ClientId, unlike the cached fetch, which takes
        /// names alone.
        /// </summary>
        IDictionary<string, IFetchResult> FetchLatestSamplesWithTimestamps(IReadOnlyCollection<Tuple<string, ClientId>> signalsToFetch);
        TimeAxisBounds GetTimeAxisBounds();
    }

    public interface ISignalClusterProvideRange
    {
        IDictionary<string, IFetchResult> FetchSampleRangeWithTimestamps(IReadOnlyCollection<string> signalsToFetch, ulong rangeStart, ulong rangeEnd);
        IDictionary<string, IFetchResult> FetchSamplesInIntervalWithTimestamps(IReadOnlyCollection<string> signalsToFetch, TimeAxisBounds bounds, bool includeSurroundingSamples = false);
    }

    public interface ISignalCluster : ISignalClusterConfiguration, ISignalClusterConfigurationEvents, ISignalClusterProvideData, ISignalClusterConsumeData, ISignalClusterProvideRange
    {
        string Name { get; }
        double MinimalHistoryDuration { get; set; }
        IEnumerable<ISignalStream> Streams { get; }
        ISignalStream this[string streamName] { get; }
    }
}
