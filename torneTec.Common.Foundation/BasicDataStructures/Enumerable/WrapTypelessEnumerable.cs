using System.Collections;
using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructures.Enumerable
{
    /// <summary>An untyped sequence read as a sequence of T (each element cast); null reads as empty.</summary>
    public class WrapTypelessEnumerable<T> : IEnumerable<T>
    {
        private readonly IEnumerable m_Source;

        public WrapTypelessEnumerable(IEnumerable source)
        {
            m_Source = source;
        }

        /// <summary>The source itself where it already is a sequence of T, else a wrapper.</summary>
        public static IEnumerable<T> Create(IEnumerable source)
        {
            IEnumerable<T> typed = source as IEnumerable<T>;
            if (typed != null)
            {
                return typed;
            }
            return new WrapTypelessEnumerable<T>(source);
        }

        public IEnumerator<T> GetEnumerator()
        {
            if (m_Source == null)
            {
                yield break;
            }
            foreach (object o in m_Source)
            {
                yield return (T)o;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
