/*
 * An enumerable that yields nothing; each enumeration ends at once.
 */
using System.Collections;
using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructures.Enumerable
{
    /// <summary>A sequence without elements.</summary>
    public class EmptyEnumerable<T> : IEnumerable<T>
    {
        public IEnumerator<T> GetEnumerator()
        {
            // yield break gives an iterator whose first MoveNext answers false.
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
