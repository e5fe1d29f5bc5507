/*
 * Contract for a node set in the consistency model that holds a Clockwise and an Anticlockwise
 * link condition, is filled from a system configuration through Init, and creates nodes by id.
 */
using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration.Consistency
{
    public interface IBucket
    {
        void Init(ISystemConfiguration systemConfig);
        ILinkCondition Clockwise { get; set; }
        ILinkCondition Anticlockwise { get; set; }
        ICollection<INode> Nodes { get; }
        INode CreateNodeObject(string id);
    }
}
