/*
 * Event data naming the stream and its parent cluster, for a stream created in or deleted from a
 * cluster.
 */
using System;

namespace torneTec.SignalStream.Interfaces
{
    public class SignalStreamCreationEventArgs : EventArgs
    {
        public string ParentCluster { get; set; }
        public string StreamName { get; set; }
    }

    public class SignalStreamDeletionEventArgs : EventArgs
    {
        public string ParentCluster { get; set; }
        public string StreamName { get; set; }
    }
}
