/*
 * Keeps distinct elements in a hash set and reports changes through Changed. Add and Remove record
 * each real change in pending added and removed lists, then call Report, which sends and clears
 * those lists only when no transaction is open. The bulk Add and Remove, and Clear through Remove,
 * wrap their loops in one transaction, so a listener gets a single notice for the whole batch.
 * Transactions nest by a counter, and each BeginTransaction needs a matching EndTransaction before
 * anything is reported.
 */
using System.Collections;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Containers
{
    /// <summary>
    /// A set of distinct elements; adding an element already in it changes nothing. Every change
    /// raises Changed, unless it happens inside a transaction: then the changes are reported together
    /// when the outermost transaction ends.
    /// </summary>
    public class Set<T> : Misc.DisposableBase, IChangeSet<T>
    {
        private readonly HashSet<T> m_Elements = new HashSet<T>();
        private readonly List<T> m_Added = new List<T>();
        private readonly List<T> m_Removed = new List<T>();
        /// <summary>
        /// Depth of open transactions; Report stays silent while it is above zero.
        /// </summary>
        private int m_Transactions;

        public event VoidFunctor<IReadSet<T>, ReadSetChangedEventArgs<T>> Changed;

        public void Add(T t)
        {
            // HashSet.Add answers false for an element already present, so a duplicate is neither
            // recorded nor reported.
            if (m_Elements.Add(t))
            {
                m_Added.Add(t);
                Report();
            }
        }

        public void Add(IEnumerable<T> eN)
        {
            BeginTransaction(false);
            foreach (T t in eN)
            {
                Add(t);
            }
            EndTransaction();
        }

        public bool Remove(T t)
        {
            if (!m_Elements.Remove(t))
            {
                return false;
            }
            m_Removed.Add(t);
            Report();
            return true;
        }

        public void Remove(IEnumerable<T> eN)
        {
            BeginTransaction(false);
            // Copies the input first because Clear passes m_Elements itself, which Remove changes
            // while the loop runs.
            foreach (T t in new List<T>(eN))
            {
                Remove(t);
            }
            EndTransaction();
        }

        public void Clear()
        {
            Remove(m_Elements);
        }

        public bool IsIn(T t)
        {
            return m_Elements.Contains(t);
        }

        public long Count
        {
            get { return m_Elements.Count; }
        }

        public void BeginTransaction(bool b)
        {
            m_Transactions++;
        }

        public void EndTransaction()
        {
            // Clamped so an extra EndTransaction cannot push the depth below zero.
            if (m_Transactions > 0)
            {
                m_Transactions--;
            }
            Report();
        }

        private void Report()
        {
            if (m_Transactions > 0 || (m_Added.Count == 0 && m_Removed.Count == 0))
            {
                return;
            }
            // The lists are copied into arrays and then cleared, so the arguments stay intact
            // while later changes, even from a handler, fill the lists again.
            ReadSetChangedEventArgs<T> e = new ReadSetChangedEventArgs<T>(m_Added.ToArray(), m_Removed.ToArray());
            m_Added.Clear();
            m_Removed.Clear();
            VoidFunctor<IReadSet<T>, ReadSetChangedEventArgs<T>> handlers = Changed;
            if (handlers != null)
            {
                handlers(this, e);
            }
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
