/*
 * A class of topology element, identified only by its Name.
 */
namespace torneTec.HostCoreServer.TopologyEditing
{
    public interface ITopologyClass
    {
        string Name { get; }
    }
}
