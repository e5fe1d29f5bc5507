/*
 * Contract for a link from nodes into a Target bucket: it is set up from a configuration and a
 * BucketType, then returns the nodes reached from given starting points.
 */
using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration.Consistency
{
    public interface ILinkCondition
    {
        void Init(ISystemConfiguration systemConfig, BucketType target);
        IEnumerable<INode> FindConnectedNodes(IEnumerable<INode> startingPoints);
        IBucket Target { get; }
        bool MultipleLinks { get; }
        bool TurningLink { get; }
    }
}
