/*
 * Declares one operation that yields an ITopology.
 */
using torneTec.HostCoreServer.HWSystem.Frame;
namespace torneTec.HostCoreServer.HWSystem.Interfaces
{
    public interface IInventoryReader
    {
        ITopology CreateTopology();
    }
}
