namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>An object that computes a value of type R for each T (the getter behind a property).</summary>
    public interface IFunctor<T, R>
    {
        R Apply(T t);
    }
}
