using System;
using System.Buffers;
using System.Threading;
using torneTec.SignalStream.Interfaces;
using torneTec.SignalStream.Internal;

namespace torneTec.SignalStream
{
    /// <summary>
    /// Copy of fetched samples in a pooled buffer; Dispose returns the buffer to the pool.
    /// </summary>
    internal class FetchResult : IDisposable
    {
        private readonly DynamicBuffer<byte> data = new DynamicBuffer<byte>();

        public ulong NumberOfSamples { get; private set; }

        public ReadOnlyMemory<byte> Samples => data.Data;

        public void Fill(ReadOnlySequence<byte> samples, ulong numberOfSamples)
        {
            data.Clear();
            foreach (var segment in samples)
            {
                data.Append(segment.Span);
            }
            NumberOfSamples = numberOfSamples;
        }

        public virtual void Dispose()
        {
            data.Dispose();
        }
    }

    /// <summary>
    /// Time axis samples shared by all results of one fetch; the buffer is returned when the last holder disposes it.
    /// </summary>
    internal class TimeAxisFetchResult : FetchResult
    {
        private int references = 1;

        public TimeAxisFetchResult Share()
        {
            Interlocked.Increment(ref references);
            return this;
        }

        public override void Dispose()
        {
            if (Interlocked.Decrement(ref references) == 0)
            {
                base.Dispose();
            }
        }
    }

    internal class FetchResultWithTimestamps : FetchResult, IFetchResult
    {
        public TimeAxisFetchResult TimeAxis { get; set; }

        public ReadOnlyMemory<byte> Timestamps => TimeAxis.Samples;

        public override void Dispose()
        {
            base.Dispose();
            TimeAxis?.Dispose();
            TimeAxis = null;
        }
    }
}
