/*
 * Implements the solution's transaction rules as a simple reader-writer gate without undo or redo.
 * Any number of read transactions may be open together, a write transaction needs no other
 * transaction open, and nothing starts while a write is open. Starting and ending happen under a
 * lock on this object, which guards the open set, the write flag, the read count and the
 * per-thread counts. Ending a write also marks the solution changed and raises Changed.
 */
#pragma warning disable 1591
namespace torneTec.ApplicationManagement.CfgDeskSolutionDefault
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    using torneTec.ApplicationManagement.Interfaces.CfgDeskSolution;
    using torneTec.Common.Foundation.BasicDataStructures.Containers;
    using torneTec.Common.Foundation.BasicDataStructureInterfaces;
    using torneTec.Common.Foundation.BasicDataStructures.Misc;
    using System.Threading;
    #endregion

    public class TransactionAspectDefault : TransactionAspect
    {
        /// <summary>
        /// Holds transactions handed out and not yet ended; EndTransaction refuses any transaction
        /// not in this set, so ending one twice throws.
        /// </summary>
        Set<IAccessTransaction> m_OpenTransactions = new Set<IAccessTransaction>();
        #region Transactions

        public override bool CanRedo(IUndoRedo uR)
        {
            return false;
        }
        public override bool CanUndo(IUndoRedo uR)
        {
            return false;
        }
        public override event VoidFunctor<CfgDeskSolution, TransactionEndEventArgs> Changed
        {
            add
            {
                m_Changed.Event += value;
            }
            remove
            {
                m_Changed.Event -= value;
            }
        }
        /// <summary>
        /// Raises Changed through the wrapper, passing the CfgDeskSolution member and eA as
        /// arguments.
        /// </summary>
        public virtual void OnChanged(TransactionEndEventArgs eA)
        {
            m_Changed.RaiseEvent(CfgDeskSolution, eA);
        }
        public override void EndReadTransaction(IAccessTransaction tA)
        {
            EndTransaction(tA);
        }
        /// <summary>
        /// Ending any write sets IsChanged, which stays true until ResetChanged, and raises Changed
        /// with null event arguments.
        /// </summary>
        public override void EndWriteTransaction(IAccessTransaction tA)
        {
            EndTransaction(tA);
            m_IsChanged = true;
            OnChanged(null);
        }
        public override bool IsAlive(IUndoRedo uR)
        {
            return false;
        }
        public override bool IsChanged
        {
            get { return m_IsChanged; }
        }
        public override void ResetChanged()
        {
            m_IsChanged = false;
        }
        public override void SwitchToWritingState(IAccessTransaction tA)
        {
            // Do nothing
        }
        public override bool TryRedo(IUndoRedo uR, TimeSpan maxWait)
        {
            return false;
        }
        /// <summary>
        /// Both start methods refuse at once instead of waiting when the gate is closed; the caller
        /// gets false and a null transaction.
        /// </summary>
        public override bool TryStartReadTransaction(TimeSpan maxWait, out IAccessTransaction transaction)
        {
            return ActivateTransaction(maxWait, false, false, out transaction);
        }
        public override bool TryStartWriteTransaction(TimeSpan maxWait, bool isWriteState, out IAccessTransaction transaction)
        {
            return ActivateTransaction(maxWait, true, isWriteState, out transaction);
        }
        public override bool TryUndo(IUndoRedo uR, TimeSpan maxWait)
        {
            return false;
        }
        #endregion

        #region Internal
        internal TransactionAspectDefault()
        {
            // Gives unseen thread IDs a default count of 0, so the increment in
            // ActivateTransaction can start a thread's count from it.
            m_ThreadAllowingTransctionCountDict.SetDefaultFunction((e) => { return 0; });
        }
        #endregion
        #region Private
        bool m_IsInWriteTransaction = false;
        int m_CountActiveReadTransactions = 0;

        bool m_IsChanged = false;
        EventWrapper<CfgDeskSolution, TransactionEndEventArgs> m_Changed;

        // key is a threadID, value is number of transactions allowed for this thread
        
        ExtendedDictionary<int, int> m_ThreadAllowingTransctionCountDict = new ExtendedDictionary<int, int>();

        /// <summary>
        /// Checks run in order: an open write blocks everything, then a write is refused while
        /// reads are open. For example, with two reads open a write request fails; after both end,
        /// the read count is back to 0 and the write succeeds.
        /// </summary>
        bool ActivateTransaction(TimeSpan maxWait, bool isWrite, bool isWriteState, out IAccessTransaction transaction)
        {
            lock (this)
            {
                if (m_IsInWriteTransaction)
                {
                    transaction = null;
                    return false;
                }
                if (isWrite && m_CountActiveReadTransactions > 0)
                {
                    transaction = null;
                    return false;
                }
                int currentThreadID = Thread.CurrentThread.ManagedThreadId;
                AccessTransaction tA = new AccessTransaction(isWrite, currentThreadID);
                transaction = tA;
                m_OpenTransactions.Add(tA);
                // Counts transactions started by this thread; EndTransaction lowers the count for
                // each thread ID on the transaction.
                m_ThreadAllowingTransctionCountDict[currentThreadID]++;
                if (isWrite)
                {
                    m_IsInWriteTransaction = true;
                }
                else
                {
                    m_CountActiveReadTransactions++;
                }
                return true;
            }
        }
        void EndTransaction(IAccessTransaction tA)
        {
            // The cast needs the AccessTransaction created by ActivateTransaction; any other
            // IAccessTransaction implementation throws InvalidCastException.
            AccessTransaction accessTransaction = (AccessTransaction)tA;
            lock (this)
            {
                if (!m_OpenTransactions.IsIn(tA))
                {
                    throw new Exception("Ending transaction that is not open");
                }
                m_OpenTransactions.Remove(tA);
                foreach (int id in accessTransaction.ThreadIDs)
                {
                    int prev = m_ThreadAllowingTransctionCountDict[id];
                    if (prev == 0)
                    {
                        m_ThreadAllowingTransctionCountDict.Remove(id);
                    }
                    m_ThreadAllowingTransctionCountDict[id] = prev - 1;
                }

                bool isWrite = accessTransaction.IsWriteTransaction;
                // A read can only have started while no write was open, and a write only while
                // nothing else was, so the flag must match the transaction's kind. Clearing it
                // afterwards reopens the gate after a write.
                if (isWrite != m_IsInWriteTransaction)
                {
                    throw new Exception("Ended transaction has not correct write state");
                }
                m_IsInWriteTransaction = false;
                if (!isWrite)
                {
                    m_CountActiveReadTransactions--;
                }
            }
        }
        #endregion

    }
}
#pragma warning restore 1591
