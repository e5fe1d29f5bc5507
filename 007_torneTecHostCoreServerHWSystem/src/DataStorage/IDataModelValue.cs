namespace torneTec.HostCoreServer.HWSystem.DataStorage
{
    /// <summary>A frame data model value that is backed by a consistent data model value.</summary>
    public interface IDataModelValue : Frame.IValue
    {
        IConsistentValue ConsistentValue { get; }
    }
}
