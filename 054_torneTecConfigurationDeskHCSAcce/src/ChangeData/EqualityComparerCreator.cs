/*
 * Compares objects with Object.Equals after unwrapping any ToStringWrapper<object> argument to its
 * Value, so a wrapped value equals the value it wraps. Each comparer instance takes a sequential
 * ID and counts its calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace torneTec.ConfigurationDesk.HCSAccess.ChangeData
{
    public static class EqualityComparerCreator
    {
        /// <summary>
        /// Each read creates a new comparer, which takes the next ID.
        /// </summary>
        public static IEqualityComparer<object> IdentityEqualityComparer
        {
            get
            {
                return new EqualityComparerImpl();
            }
        }


        public class EqualityComparerImpl : IEqualityComparer<object>
        {
            /// <summary>
            /// This counter is shared by all instances, so the first comparer created gets ID 0.
            /// </summary>
            static int m_CurrentID;

            public EqualityComparerImpl()
            {
                m_ID = m_CurrentID++;
            }

            int m_ID;
            int m_GetHashCodeCalls;
            int m_EqualsCalls;
            int m_EqualEqualsCalls;

            public int GetHashCode(object obj)
            {
                m_GetHashCodeCalls++;

                // Null hashes to 0 instead of throwing.
                if(obj == null)
                {
                    return 0;
                }
                return obj.GetHashCode();
            }

            public bool Equals(object o1, object o2)
            {
                m_EqualsCalls++;

                torneTec.Common.Foundation.BasicDataStructures.Misc.ToStringWrapper<object> tsw;

                // A wrapper around 5 compared with a plain 5 compares the two inner values and
                // returns true.
                tsw = o1 as torneTec.Common.Foundation.BasicDataStructures.Misc.ToStringWrapper<object>;
                if(tsw != null)
                {
                    o1 = tsw.Value;
                }

                tsw = o2 as torneTec.Common.Foundation.BasicDataStructures.Misc.ToStringWrapper<object>;
                if(tsw != null)
                {
                    o2 = tsw.Value;
                }

                // Two nulls are equal; a single null is not.
                bool result = Object.Equals(o1, o2);
                if(result)
                {
                    m_EqualEqualsCalls++;
                }
                return result;
            }
        }

    }
}
