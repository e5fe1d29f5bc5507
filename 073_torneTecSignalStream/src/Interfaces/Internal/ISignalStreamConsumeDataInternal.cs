using torneTec.SignalStream.Helper;

namespace torneTec.SignalStream.Interfaces.Internal
{
    /// <summary>
    /// Read side of a stream used by its cluster; ranges are sample indices relative to the oldest cached sample.
    /// </summary>
    internal interface ISignalStreamConsumeDataInternal
    {
        void FetchCachedSamples(FetchResult result);
        SampleRange GetLatestSamplesRange(ClientId client);
        void FetchLatestSamples(ClientId client, FetchResult result);
        void FetchSampleRange(ulong begin, ulong end, FetchResult result);
    }
}
