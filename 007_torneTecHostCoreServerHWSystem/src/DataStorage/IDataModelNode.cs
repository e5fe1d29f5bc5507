namespace torneTec.HostCoreServer.HWSystem.DataStorage
{
    /// <summary>A frame data model node that is backed by a consistent data model node.</summary>
    public interface IDataModelNode : Frame.INode
    {
        IConsistentNode ConsistentNode { get; }
    }
}
