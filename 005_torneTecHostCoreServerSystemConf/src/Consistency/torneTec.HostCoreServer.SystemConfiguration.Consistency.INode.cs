/*
 * A node has a string Id and belongs to one Parent bucket.
 */
namespace torneTec.HostCoreServer.SystemConfiguration.Consistency
{
    public interface INode
    {
        string Id { get; }
        IBucket Parent { get; }
    }
}
