using System;

namespace torneTec.SignalStream.Interfaces
{
    /// <summary>
    /// Samples fetched from a stream with their timestamps; Dispose returns the pooled buffers.
    /// </summary>
    public interface IFetchResult : IDisposable
    {
        ulong NumberOfSamples { get; }
        ReadOnlyMemory<byte> Samples { get; }
        ReadOnlyMemory<byte> Timestamps { get; }
    }
}
