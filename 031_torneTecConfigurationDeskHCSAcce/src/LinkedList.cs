namespace torneTec.ConfigurationDesk.HCSAccess.DataModelAccess
{
    using System.Collections.Generic;

    /// <summary>
    /// A node of a levelled forest with the path of nodes above it: the value and the list of its
    /// parent. It shows as its value, so the same value can stand under several parents as
    /// different nodes.
    /// </summary>
    public class LinkedList<T>
    {
        public LinkedList(T value)
            : this(value, null)
        {
        }

        public LinkedList(T value, LinkedList<T> parent)
        {
            Value = value;
            Parent = parent;
        }

        public T Value { get; private set; }

        public LinkedList<T> Parent { get; private set; }

        public override string ToString()
        {
            return Value == null ? "" : Value.ToString();
        }

        /// <summary>
        /// Compares two linked lists value by value along their whole paths (values through the
        /// element comparer), anything else through the other comparer; null comparers compare by
        /// Equals.
        /// </summary>
        public class ExtendedEqualityComparer<U> : IEqualityComparer<U>
        {
            private readonly IEqualityComparer<T> m_ElementComparer;
            private readonly IEqualityComparer<U> m_OtherComparer;

            public ExtendedEqualityComparer(IEqualityComparer<T> elementComparer, IEqualityComparer<U> otherComparer)
            {
                m_ElementComparer = elementComparer ?? EqualityComparer<T>.Default;
                m_OtherComparer = otherComparer ?? EqualityComparer<U>.Default;
            }

            public bool Equals(U x, U y)
            {
                LinkedList<T> lx = x as LinkedList<T>;
                LinkedList<T> ly = y as LinkedList<T>;
                if (lx == null || ly == null)
                {
                    return lx == null && ly == null && m_OtherComparer.Equals(x, y);
                }
                while (lx != null && ly != null)
                {
                    if (!m_ElementComparer.Equals(lx.Value, ly.Value))
                    {
                        return false;
                    }
                    lx = lx.Parent;
                    ly = ly.Parent;
                }
                return lx == null && ly == null;
            }

            public int GetHashCode(U obj)
            {
                LinkedList<T> l = obj as LinkedList<T>;
                if (l == null)
                {
                    return obj == null ? 0 : m_OtherComparer.GetHashCode(obj);
                }
                int h = 17;
                for (; l != null; l = l.Parent)
                {
                    h = h * 31 + (l.Value == null ? 0 : m_ElementComparer.GetHashCode(l.Value));
                }
                return h;
            }
        }
    }
}
