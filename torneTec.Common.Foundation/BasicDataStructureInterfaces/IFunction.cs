namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>A function held as an object (a dictionary, a wrapped delegate, ...).</summary>
    public interface IFunction<T, R>
    {
        R Apply(T t);
    }
}
