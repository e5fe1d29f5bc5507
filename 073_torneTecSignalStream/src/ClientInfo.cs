using torneTec.SignalStream.Interfaces;

namespace torneTec.SignalStream
{
    /// <summary>
    /// A client registered with one stream, with the absolute position of the next sample it has not read yet.
    /// </summary>
    internal class ClientInfo
    {
        private readonly ISignalStreamEvents callback;

        public ClientInfo(ClientId id, string name, ISignalStreamEvents callback, ulong readPosition)
        {
            Id = id;
            Name = name;
            this.callback = callback;
            ReadPosition = readPosition;
        }

        public ClientId Id { get; }
        public string Name { get; }
        public ulong ReadPosition { get; set; }

        public void NotifySignalStreamChanged(uint numberOfSamples, Stream.SignalStream stream)
        {
            callback?.SignalStreamChanged(numberOfSamples, stream);
        }
    }

    /// <summary>
    /// A client registered with a cluster; it is told after each commit.
    /// </summary>
    internal class ClusterClientInfo
    {
        private readonly ISignalClusterEvents callback;

        public ClusterClientInfo(ClientId id, string name, ISignalClusterEvents callback)
        {
            Id = id;
            Name = name;
            this.callback = callback;
        }

        public ClientId Id { get; }
        public string Name { get; }

        public void NotifySignalClusterChanged(ISignalCluster cluster)
        {
            callback?.SignalClusterChanged(cluster);
        }
    }
}
