using System.Collections;
using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructures.Enumerable
{
    /// <summary>The elements of several sequences, one sequence after the other; null sequences add nothing.</summary>
    public class JoinEnumerables<T> : IEnumerable<T>
    {
        private readonly IEnumerable<IEnumerable<T>> m_Sources;

        public JoinEnumerables(IEnumerable<IEnumerable<T>> sources)
        {
            m_Sources = sources;
        }

        /// <summary>The join; a single sequence is handed back as it is.</summary>
        public static IEnumerable<T> Create(IList<IEnumerable<T>> sources)
        {
            if (sources.Count == 1 && sources[0] != null)
            {
                return sources[0];
            }
            return new JoinEnumerables<T>(sources);
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (IEnumerable<T> source in m_Sources)
            {
                if (source == null)
                {
                    continue;
                }
                foreach (T t in source)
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
