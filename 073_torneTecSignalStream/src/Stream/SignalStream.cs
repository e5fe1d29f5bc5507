/*
 * Buffers one signal's samples as raw bytes in two pooled buffers. Producers append to the
 * uncommitted buffer, the cluster moves samples into the committed buffer with CommitEx, and
 * readers copy from the committed buffer into FetchResult objects. Positions kept per client and
 * for data blocks are absolute, counting every sample since the last Reset, while fetch ranges are
 * relative to the oldest cached sample; FirstSample bridges the two. Each buffer has its own lock,
 * and the Lock/Unlock methods expose these locks so a caller can hold them across several calls.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using torneTec.Common.DataTypes;
using torneTec.SignalStream.Exceptions;
using torneTec.SignalStream.Helper;
using torneTec.SignalStream.Interfaces;
using torneTec.SignalStream.Interfaces.Internal;
using torneTec.SignalStream.Internal;

namespace torneTec.SignalStream.Stream
{
    /// <summary>
    /// One signal: samples are added to the uncommitted buffer and become visible to readers when
    /// the cluster commits them into the committed (cached) buffer. Sample indices handed to the
    /// fetch methods are relative to the oldest cached sample; FirstSample is its absolute position.
    /// </summary>
    internal class SignalStream : ISignalStream, ISignalStreamConsumeDataInternal
    {
        private readonly ICookieMaker cookieMaker;
        private readonly Dictionary<ClientId, ClientInfo> clients = new Dictionary<ClientId, ClientInfo>();
        private readonly DynamicBuffer<byte> committed = new DynamicBuffer<byte>();
        private readonly DynamicBuffer<byte> uncommitted = new DynamicBuffer<byte>();
        /// <summary>
        /// Closed data blocks as absolute [begin, end) positions, added by TerminateDataBlock.
        /// </summary>
        private readonly List<SampleRange> dataBlocks = new List<SampleRange>();
        private readonly object committedLock = new object();
        private readonly object uncommittedLock = new object();
        private ulong? openDataBlockBegin;
        /// <summary>
        /// Bytes per sample. It is zero until Configure runs, which makes AddSamples throw and
        /// every sample count read zero.
        /// </summary>
        private int sampleSize;

        public SignalStream(ICookieMaker cookieMaker)
        {
            this.cookieMaker = cookieMaker;
        }

        public static bool IsValidStreamName(ref string name)
        {
            return !string.IsNullOrEmpty(name);
        }

        public string Name { get; set; }

        public BaseType BaseType { get; private set; }

        public ISignalCluster ParentCluster { get; set; }

        public ulong FirstSample { get; private set; }

        public void Configure(BaseType baseType, uint numberOfDimensions, SignalDimensions dimensions)
        {
            if ((numberOfDimensions != 1 && numberOfDimensions != 2) || baseType != BaseType.Double)
            {
                throw new InvalidConfigurationArgumentException();
            }
            BaseType = baseType;
            // Only doubles are accepted, so a sample is eight bytes times the product of the
            // extents: extents { 3, 4 } give 8 * 12 = 96 bytes, and empty extents give 8.
            sampleSize = sizeof(double) * (int)dimensions.Extents.Aggregate(1u, (product, extent) => product * extent);
        }

        public void AddSamples<T>(ulong numberOfSamples, ReadOnlySpan<T> values) where T : struct
        {
            var bytes = MemoryMarshal.AsBytes(values);
            // The byte length must match exactly: with a 16-byte sample, 10 samples need 160
            // bytes, for example 20 doubles.
            if (sampleSize == 0 || (ulong)bytes.Length != numberOfSamples * (ulong)sampleSize)
            {
                throw new InconsistentNumberOfSamplesException();
            }
            lock (uncommittedLock)
            {
                uncommitted.PrepareFor(bytes.Length);
                uncommitted.Append(bytes);
            }
        }

        public void Advise(string clientName, ISignalStreamEvents callback, out ClientId cookie)
        {
            if (!ClientNameHelper.IsValidClientName(ref clientName))
            {
                throw new InvalidClientNameException();
            }
            if (clients.Values.Any(c => c.Name == clientName))
            {
                throw new ClientAlreadyRegisteredException();
            }
            cookie = cookieMaker.NextCookie;
            // A new client reads from the next committed sample on.
            clients[cookie] = new ClientInfo(cookie, clientName, callback, FirstSample + GetNumberOfCachedSamples());
        }

        public void Unadvise(ClientId cookie)
        {
            clients.Remove(cookie);
        }

        /// <summary>
        /// These are Monitor-based, so each Lock must be paired with its Unlock on the same thread;
        /// they let the cluster hold a buffer's lock across several calls.
        /// </summary>
        public void LockCommitted() => Monitor.Enter(committedLock);

        public void UnlockCommitted() => Monitor.Exit(committedLock);

        public void LockUncommitted() => Monitor.Enter(uncommittedLock);

        public void UnlockUncommitted() => Monitor.Exit(uncommittedLock);

        public ulong GetNumberOfCachedSamples() => sampleSize == 0 ? 0 : (ulong)(committed.Size / sampleSize);

        public ulong GetNumberOfUncommittedSamples() => sampleSize == 0 ? 0 : (ulong)(uncommitted.Size / sampleSize);

        /// <summary>
        /// Moves up to numberOfSamples samples from the uncommitted to the committed buffer and
        /// returns one notification per client for the cluster to raise after it releases its locks.
        /// </summary>
        public IEnumerable<DeferredNotificationInfo> CommitEx(ulong numberOfSamples)
        {
            // The count is clamped to what is pending: asking for 5 with 3 pending and 8-byte
            // samples moves 24 bytes.
            numberOfSamples = Math.Min(numberOfSamples, GetNumberOfUncommittedSamples());
            var bytes = (int)numberOfSamples * sampleSize;
            committed.PrepareFor(bytes);
            committed.Append(uncommitted.Data.Span.Slice(0, bytes));
            uncommitted.RemoveFront(bytes);
            // The notification list is built now, so it reflects the clients registered at commit
            // time; nothing is reported when no sample moved. Neither buffer lock is taken here.
            return numberOfSamples == 0
                ? Enumerable.Empty<DeferredNotificationInfo>()
                : clients.Values.Select(c => new DeferredNotificationInfo(c, numberOfSamples, this)).ToList();
        }

        /// <summary>
        /// Absolute position of the oldest sample a client has not read yet; without clients, the
        /// end of the cached samples.
        /// </summary>
        public ulong GetOldestSampleReadPosition()
        {
            var end = FirstSample + GetNumberOfCachedSamples();
            // Example: FirstSample 100 and 50 cached samples give an end of 150; with clients at
            // 120 and 160 the result is 120.
            return clients.Count == 0 ? end : Math.Min(end, clients.Values.Min(c => c.ReadPosition));
        }

        public void DiscardOldestSamples(uint numberOfSamples)
        {
            var discarded = Math.Min(numberOfSamples, GetNumberOfCachedSamples());
            // FirstSample advances by the number removed, so the absolute positions of clients and
            // data blocks keep their meaning; client read positions are not moved.
            committed.RemoveFront((int)discarded * sampleSize);
            FirstSample += discarded;
        }

        /// <summary>
        /// Both need at least one cached sample, since slicing an empty buffer throws.
        /// </summary>
        public byte[] GetFirstSampleValue() => committed.Data.Slice(0, sampleSize).ToArray();

        public byte[] GetLastSampleValue() => committed.Data.Slice(committed.Size - sampleSize, sampleSize).ToArray();

        public ReadOnlySequence<byte> GetInternalBuffer() => new ReadOnlySequence<byte>(committed.Data);

        /// <summary>
        /// The requested range cut to the cached samples.
        /// </summary>
        public SampleRange GetActualSampleRange(ulong begin, ulong end)
        {
            var count = GetNumberOfCachedSamples();
            // The range is clamped to the cached count: with 10 cached samples, (8, 20) becomes
            // (8, 10).
            return new SampleRange(Math.Min(begin, count), Math.Min(end, count));
        }

        public void FetchSampleRange(ulong begin, ulong end, FetchResult result)
        {
            var range = new SampleRange(begin, end);
            lock (committedLock)
            {
                // There is no clamping here, so the range must lie within the cache. The samples
                // are copied into the result under the lock, which keeps the result valid after
                // later commits or discards.
                result.Fill(GetInternalBuffer().Slice((long)range.Begin * sampleSize, (long)range.Length * sampleSize), range.Length);
            }
        }

        public void FetchCachedSamples(FetchResult result)
        {
            FetchSampleRange(0, GetNumberOfCachedSamples(), result);
        }

        public SampleRange GetLatestSamplesRange(ClientId client)
        {
            if (!clients.TryGetValue(client, out var info))
            {
                throw new NoSuchClientException();
            }
            // The relative range runs from the client's next unread sample to the end of the
            // cache; Max handles samples already discarded past that position. With FirstSample
            // 100 and 30 cached samples, position 90 gives (0, 30) and position 120 gives (20,
            // 30).
            return new SampleRange(Math.Max(info.ReadPosition, FirstSample) - FirstSample, GetNumberOfCachedSamples());
        }

        public void FetchLatestSamples(ClientId client, FetchResult result)
        {
            var range = GetLatestSamplesRange(client);
            FetchSampleRange(range.Begin, range.End, result);
            // Advancing the read position past what was fetched makes the next call return only
            // newer samples.
            clients[client].ReadPosition = FirstSample + range.End;
        }

        public void BeginDataBlock()
        {
            // A block starts at the absolute position of the next sample to be added, counting
            // pending samples.
            openDataBlockBegin = FirstSample + GetNumberOfCachedSamples() + GetNumberOfUncommittedSamples();
        }

        public void TerminateDataBlock()
        {
            if (openDataBlockBegin.HasValue)
            {
                dataBlocks.Add(new SampleRange(openDataBlockBegin.Value, FirstSample + GetNumberOfCachedSamples() + GetNumberOfUncommittedSamples()));
                openDataBlockBegin = null;
            }
        }

        public void Reset()
        {
            committed.Clear();
            uncommitted.Clear();
            dataBlocks.Clear();
            openDataBlockBegin = null;
            FirstSample = 0;
            foreach (var client in clients.Values)
            {
                // Clients stay registered; their positions restart at zero along with FirstSample.
                client.ReadPosition = 0;
            }
        }

        public void Dispose()
        {
            committed.Dispose();
            uncommitted.Dispose();
        }
    }
}
