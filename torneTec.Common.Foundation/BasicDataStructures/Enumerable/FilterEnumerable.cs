/*
 * Lazily yields the elements of a source sequence that a predicate accepts; each enumeration walks
 * the source again.
 */
using System.Collections;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Enumerable
{
    /// <summary>The elements of a sequence for which the filter answers true, read on enumeration.</summary>
    public class FilterEnumerable<T> : IEnumerable<T>
    {
        private readonly IEnumerable<T> m_Source;
        private readonly Functor<T, bool> m_Filter;

        public FilterEnumerable(IEnumerable<T> source, Functor<T, bool> filter)
        {
            m_Source = source;
            m_Filter = filter;
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (T t in m_Source)
            {
                // The filter runs anew on every pass, so changes in the source, or in what the
                // filter answers, show in the next enumeration.
                if (m_Filter(t))
                {
                    yield return t;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
