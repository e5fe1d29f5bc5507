/*
 * Bundles a client, a sample count and a signal stream, all set once in the constructor and
 * readable through get-only properties.
 */
namespace torneTec.SignalStream.Helper
{
    internal class DeferredNotificationInfo
    {
        public DeferredNotificationInfo(ClientInfo client, ulong numberOfSamples, Stream.SignalStream stream)
        {
            this.client = client;
            this.numberOfSamples = numberOfSamples;
            this.stream = stream;
        }

        public ClientInfo Client => client;
        public ulong NumberOfSamples => numberOfSamples;
        public Stream.SignalStream Stream => stream;

        private readonly ClientInfo client;
        private readonly ulong numberOfSamples;
        private readonly Stream.SignalStream stream;
    }
}
