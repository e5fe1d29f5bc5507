/*
 * Looks up buckets by BucketType, collects the nodes a start set reaches in a target bucket in
 * either direction, and tells whether the signal chain is closed.
 */
using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration.Consistency
{
    public interface IInspector
    {
        IBucket GetBucket(BucketType bucketType);

        IEnumerable<INode> GetConnectedNodes(IEnumerable<INode> startSet, IBucket targetBucket, bool clockwise);
        bool IsSignalChainClosed();
    }
}
