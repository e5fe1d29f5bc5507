/*
 * A growable list with value equality. Equals compares the values position by position with the
 * default comparer, and GetHashCode combines them in the same order, so equal tuples hash alike.
 * Add changes the hash, so a tuple must not grow while it is a dictionary key.
 */
using System.Collections.Generic;

namespace torneTec.Common.Foundation.FundamentalTypes
{
    /// <summary>
    /// An ordered list of values; tuples with the same values in the same order are equal
    /// (usable as dictionary keys).
    /// </summary>
    public class NTuple<T>
    {
        private readonly List<T> m_Values;

        public NTuple()
        {
            m_Values = new List<T>();
        }

        /// <summary>A tuple of the first <paramref name="count"/> of the given values.</summary>
        public NTuple(IList<T> values, int count)
        {
            m_Values = new List<T>(count);
            // values must hold at least count items, or the indexer throws; a count of 0 gives an
            // empty tuple.
            for (int i = 0; i < count; i++)
            {
                m_Values.Add(values[i]);
            }
        }

        public void Add(T t)
        {
            m_Values.Add(t);
        }

        public int Count
        {
            get { return m_Values.Count; }
        }

        public IList<T> ValueList
        {
            // The read-only wrapper follows later Add calls but cannot be changed through.
            get { return m_Values.AsReadOnly(); }
        }

        public override bool Equals(object obj)
        {
            NTuple<T> other = obj as NTuple<T>;
            if (other == null || other.Count != Count)
            {
                return false;
            }
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (int i = 0; i < Count; i++)
            {
                if (!comparer.Equals(m_Values[i], other.m_Values[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            // For the ints (1, 2): h starts at 2, then 2*31+1 = 63, then 63*31+2 = 1955.
            int h = Count;
            foreach (T t in m_Values)
            {
                h = h * 31 + comparer.GetHashCode(t);
            }
            return h;
        }
    }
}
