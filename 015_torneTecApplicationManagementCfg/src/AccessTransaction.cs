/*
 * Records one access transaction: whether it writes, and the set of managed thread IDs tied to it,
 * starting with the creating thread. TransactionAspectDefault creates these when a transaction
 * starts, and reads IsWriteTransaction and ThreadIDs when it ends.
 */
#pragma warning disable 1591
namespace torneTec.ApplicationManagement.CfgDeskSolutionDefault
{
    #region Using Directives

    using torneTec.ApplicationManagement.Interfaces.CfgDeskSolution;
    using torneTec.Common.Foundation.BasicDataStructures.Containers;
    using System.Collections.Generic;

    #endregion

    internal class AccessTransaction : IAccessTransaction
    {
        #region Internal

        internal AccessTransaction(bool isWriteTransaction, int threadID)
        {
            m_IsWriteTransaction = isWriteTransaction;
            m_ThreadIDs.Add(threadID);
        }
        internal IEnumerable<int> ThreadIDs
        {
            get { return m_ThreadIDs; }
        }
        /// <summary>
        /// Adds another thread to the transaction; EndTransaction lowers the per-thread count for
        /// every ID listed here.
        /// </summary>
        internal void AddThreadID(int id)
        {
            m_ThreadIDs.Add(id);
        }
        internal bool IsWriteTransaction
        {
            get { return m_IsWriteTransaction; }
        }

        #endregion

        #region Data

        bool m_IsWriteTransaction = false;
        Set<int> m_ThreadIDs = new Set<int>();
        #endregion
    }
}
#pragma warning restore 1591
