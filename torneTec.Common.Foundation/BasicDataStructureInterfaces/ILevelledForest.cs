namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>A forest whose nodes stand in levels (grouped by one property per level).</summary>
    public interface ILevelledForest<T>
    {
    }
}
