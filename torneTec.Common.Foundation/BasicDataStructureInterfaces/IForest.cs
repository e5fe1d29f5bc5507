namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>A forest (ordered trees) of elements of type T.</summary>
    public interface IForest<T>
    {
    }
}
