/*
 * Yields one stored value, which may be null or a default value, on every enumeration.
 */
using System.Collections;
using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructures.Enumerable
{
    /// <summary>A sequence of exactly one value.</summary>
    public class OneValueEnumerable<T> : IEnumerable<T>
    {
        private readonly T m_Value;

        public OneValueEnumerable(T value)
        {
            m_Value = value;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // A single yield makes the iterator produce the value once and then end.
            yield return m_Value;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
