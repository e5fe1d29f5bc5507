/*
 * Decides whether a sequence has at least, or at most, a given number of elements, and stops
 * reading once the answer is known.
 */
using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructures.Enumerable
{
    /// <summary>Comparisons over sequences that read no more elements than they need.</summary>
    public static class CompareEnumerables
    {
        public static bool HasAtLeastCountValues<T>(IEnumerable<T> eN, int count)
        {
            if (count <= 0)
            {
                return true;
            }
            foreach (T t in eN)
            {
                // Counts down once per element; for a count of 2 it returns after the second
                // element and reads no further.
                if (--count == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool HasAtMostCountValues<T>(this IEnumerable<T> eN, int count)
        {
            return !HasAtLeastCountValues(eN, count + 1);
        }
    }
}
