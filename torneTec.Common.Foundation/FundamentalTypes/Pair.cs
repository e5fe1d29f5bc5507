/*
 * Two settable values with value equality; both Equals and GetHashCode use both components, so a
 * pair must not be changed while it is a dictionary key.
 */
using System.Collections.Generic;

namespace torneTec.Common.Foundation.FundamentalTypes
{
    /// <summary>Two values; pairs with equal values are equal (usable as dictionary keys).</summary>
    public class Pair<A, B>
    {
        public Pair(A first, B second)
        {
            First = first;
            Second = second;
        }

        /// <summary>
        /// Being static, this can be passed as a delegate that picks out the second component.
        /// </summary>
        public static B SecondComponent(Pair<A, B> p)
        {
            return p.Second;
        }

        public A First { get; set; }

        public B Second { get; set; }

        public override bool Equals(object obj)
        {
            Pair<A, B> other = obj as Pair<A, B>;
            return other != null
                && EqualityComparer<A>.Default.Equals(First, other.First)
                && EqualityComparer<B>.Default.Equals(Second, other.Second);
        }

        public override int GetHashCode()
        {
            // (1, 2) hashes to 1*31+2 = 33, the same as (0, 33); Equals still tells them apart.
            return EqualityComparer<A>.Default.GetHashCode(First) * 31
                + EqualityComparer<B>.Default.GetHashCode(Second);
        }
    }
}
