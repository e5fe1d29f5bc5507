/*
 * Read-only view of one demand for a hardware channel: id, signal name, role, name and an obsolete
 * flag.
 */
namespace torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement
{
    public interface IChannelRequest
    {
        string Id { get; }
        string SignalName { get; }
        string Role { get; }
        string Name { get; }
        bool IsObsolete { get; }
    }
}
