/*
 * Wraps a delegate so it can be passed where an IFunction is expected. Apply calls the delegate
 * with its argument and returns the result.
 */
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Function
{
    /// <summary>A delegate held as an <see cref="IFunction{T, R}"/>.</summary>
    public class SimpleFunction<T, R> : IFunction<T, R>
    {
        private readonly Functor<T, R> m_Functor;

        public SimpleFunction(Functor<T, R> f)
        {
            m_Functor = f;
        }

        public R Apply(T t)
        {
            return m_Functor(t);
        }
    }
}
