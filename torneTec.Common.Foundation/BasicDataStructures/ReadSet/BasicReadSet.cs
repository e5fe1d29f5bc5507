using torneTec.Common.Foundation.BasicDataStructures.Containers;

namespace torneTec.Common.Foundation.BasicDataStructures.ReadSet
{
    /// <summary>A plain read set that holds its elements.</summary>
    public class BasicReadSet<T> : Set<T>
    {
    }
}
