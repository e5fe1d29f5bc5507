using System.Collections;
using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructures.Containers
{
    /// <summary>A set of distinct elements; adding an element already in it changes nothing.</summary>
    public class Set<T> : IEnumerable<T>
    {
        private readonly HashSet<T> m_Elements = new HashSet<T>();

        public void Add(T t)
        {
            m_Elements.Add(t);
        }

        public bool Remove(T t)
        {
            return m_Elements.Remove(t);
        }

        public bool IsIn(T t)
        {
            return m_Elements.Contains(t);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_Elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
