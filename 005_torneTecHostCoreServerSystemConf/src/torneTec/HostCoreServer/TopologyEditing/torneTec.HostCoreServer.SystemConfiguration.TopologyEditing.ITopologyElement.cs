/*
 * A topology element that reports its class through GetTopologyClass.
 */
namespace torneTec.HostCoreServer.TopologyEditing
{
    public interface ITopologyElement
    {
        ITopologyClass GetTopologyClass();
    }
}
