using System;
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.ApplicationManagement.Interfaces.CfgDeskSolution
{
    /// <summary>
    /// Attempts to give access to object observation and
    /// modification. Across applications this interface
    /// is only used in an OLE DB manner.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This interface in essence is intended for what we miss
    /// in ADO.NET. Where ADO.NET is based on objects, this aims
    /// at a block oriented approach. In most cases, when
    /// many objects are to be modified, block modification will
    /// be far more efficient.
    /// </para>
    /// <para>
    /// Besides block oriented modification, there are a lot
    /// of other enhanced features in this interface. The main
    /// applications of this interface, as ADO.NET is intented
    /// to be working on remote objects without needing a link
    /// to an application will require, that this interface must
    /// also offer these capablities. In consequence, there will
    /// often be cases in which the use of this interface is
    /// recommended even for objects that are localy available.
    /// </para>
    /// </remarks>
    public abstract class TransactionAspect : AspectBase, IObjectBase
    {
        /// <summary>
        /// Specifies a time span of infinity.
        /// </summary>
        public static readonly TimeSpan InfiniteTimeSpan = new TimeSpan(-1);
        
        /// <summary>
        /// Tries to start a read transaction. If it succeeds, during
        /// the lifetime of the transaction, all calls to
        /// <see cref="torneTec.ApplicationManagement.Interfaces.IObject.Application"/>
        /// in the transaction context return the given transaction.
        /// The returned transaction must be closed by calling
        /// <see cref="EndReadTransaction"/> with it or by
        /// <see cref="IAccessTransaction.Dispose"/>!
        /// </summary>
        /// <param name="maxWait">Specifies a time span that gives the maximum
        /// amount of time to wait until the transaction is started. Passing
        /// <see cref="InfiniteTimeSpan"/>
        /// as time means that the method will not return until a transaction
        /// is started.</param>
        /// <param name="transaction">If the method succeds, this parameter will
        /// be set to the created transaction or to null if the method fails).</param>
        /// <returns>Success code.</returns>
        public abstract bool TryStartReadTransaction(
            TimeSpan maxWait, out IAccessTransaction transaction);

        /// <summary>
        /// Close a transaction and set the transaction context back
        /// to an inactive transaction. This method can also
        /// be accessed by calling the <see cref="IAccessTransaction.Dispose"/>
        /// method of the transaction.
        /// </summary>
        /// <param name="tA">Transaction to close, not null.</param>
        public abstract void EndReadTransaction(IAccessTransaction tA);

        /// <summary>
        /// Tries to start a write transaction. If it succeeds, during
        /// the lifetime of the transaction, all calls to
        /// <see cref="torneTec.ApplicationManagement.Interfaces.IObject.Application"/>
        /// in the transaction context return the given transaction.
        /// The returned transaction must be closed by calling
        /// <see cref="EndWriteTransaction"/> with it or by
        /// <see cref="IAccessTransaction.Dispose"/>!
        /// </summary>
        /// <param name="maxWait">Specifies a time span that gives the maximum
        /// amount of time to wait until the transaction is started. Passing
        /// <see cref="InfiniteTimeSpan"/>
        /// as time means that the method will not return until a transaction
        /// is started.</param>
        /// <param name="isWriteState">If set to false, all method calls that
        /// can change the application data will throw an appropriate exception.</param>
        /// <param name="transaction">If the method succeds, this parameter will
        /// be set to the created transaction or to null if the method fails).</param>
        /// <returns>Success code.</returns>
        public abstract bool TryStartWriteTransaction(
            TimeSpan maxWait, bool isWriteState, out IAccessTransaction transaction);

        /// <summary>
        /// If a write transaction has been started in writing state,
        /// it is possible to switch from to reading state. This
        /// also works if the write transaction was started as a reading
        /// state.
        /// From reading state it is possible to switch to reading state
        /// again and vice versa.
        /// </summary>
        public virtual void SwitchToReadingState(
            IAccessTransaction tA)
        {
        }

        /// <summary>
        /// Makes the given transaction the active one for the
        /// current thread. The base implementation does nothing.
        /// </summary>
        /// <param name="transaction">Transaction to activate.</param>
        public virtual void ActivateTransactionForThread(
            IAccessTransaction transaction)
        {
        }

        /// <summary>
        /// Switches the current write state transaction
        /// to write state. This will also result in writing the
        /// changes to the underlying persistence equivalent.
        /// </summary>
        /// <param name="tA">Transaction, not null.</param>
        /// <remarks>After this method returns successfully, all
        /// old transactions, even the once with the same object
        /// becomes dangling, that is they will throw an 
        /// <see cref="System.ObjectDisposedException"/> when
        /// calling the <see cref="IAccessTransaction.EndTransaction()"/>
        /// or <see cref="IAccessTransaction.Dispose()"/> Method.  Only use
        /// new transaction objects for all the work that has to be done.</remarks>
        public abstract void SwitchToWritingState(
            IAccessTransaction tA);

        /// <summary>
        /// Close a write transaction and set the transaction context back
        /// to an inactive transaction. This method can also
        /// be accessed by calling the <see cref="IAccessTransaction.Dispose"/>
        /// method of the transaction.
        /// </summary>
        /// <param name="tA">Transaction to close, not null.</param>
        public abstract void EndWriteTransaction(
            IAccessTransaction tA);

        /// <summary>
        /// Helper to issue a read access transaction with infinite timeout,
        /// should never return null.
        /// </summary>
        public IAccessTransaction StartReadTransaction()
        {
            IAccessTransaction tA;
            // The success result is ignored; with an infinite wait the implementation is expected
            // to always deliver a transaction.
            TryStartReadTransaction(InfiniteTimeSpan, out tA);
            return tA;
        }

        /// <summary>
        /// Helper to issue a write access transaction with infinite timeout
        /// and to specified write state, should never return null.
        /// </summary>
        /// <param name="isWriteState">Specified write state</param>
        public IAccessTransaction StartWriteTransaction(
        bool isWriteState)
        {
            IAccessTransaction tA;
            // The returned flag is ignored just as for reads, so a failed start shows up as a null
            // transaction.
            TryStartWriteTransaction(InfiniteTimeSpan, isWriteState, out tA);
            return tA;
        }


        /// <summary>
        /// Tests whether a undo operation is possible.
        /// </summary>
        /// <param name="uR">A pattern of the operations parameter,
        /// especially the count. It determines, if a single step is
        /// to be deleted or if multiple ones shall be deleted.</param>
        /// <returns>Success code.</returns>
        public abstract bool CanUndo(IUndoRedo uR);
        /// <summary>
        /// Tests whether a redo operation is possible.
        /// </summary>
        /// <param name="uR">A pattern of the operations parameter,
        /// especially the count. It determines, if a single step is
        /// to be deleted or if multiple ones shall be deleted.</param>
        /// <returns>Success code.</returns>
        public abstract bool CanRedo(IUndoRedo uR);

        /// <summary>
        /// Tests whether a undo or redo operation is possible.
        /// </summary>
        /// <param name="uR">A pattern of the operations parameter,
        /// especially the count. It determines, if a single step is
        /// to be deleted or if multiple ones shall be deleted.</param>
        /// <returns>Success code.</returns>
        public abstract bool IsAlive(IUndoRedo uR);

        /// <summary>
        /// Tests whether the application aspect has been changed
        /// since it was reset the last time by calling ResetChanges.
        /// </summary>
        public abstract bool IsChanged
        {
            get;
        }


        /// <summary>
        /// Sets the changed state to false.
        /// </summary>
        public abstract void ResetChanged();

        /// <summary>
        /// Tries to undo the last <see cref="TransactionEndEventArgs.WasUndoOrRedo">changes</see>.
        /// </summary>
        /// <param name="uR">Describes hints for the operation, mainly the number of steps.</param>
        /// <param name="maxWait">Timeout for the operation itself, possible value
        /// <see cref="InfiniteTimeSpan"/>.
        /// </param>
        /// <returns>Success code.</returns>
        /// <remarks>
        /// If an undo operation could be performed, the transaction state
        /// is committed. This means that the next read or write transaction
        /// can only get a state that is either unchanged or equals the
        /// state he redo operation results in.
        /// </remarks>
        public abstract bool TryUndo(IUndoRedo uR, TimeSpan maxWait);

        /// <summary>
        /// Tries to redo the last <see cref="TransactionEndEventArgs.WasUndoOrRedo">changes</see>.
        /// </summary>
        /// <param name="uR">Describes hints for the operation, mainly the number of steps.</param>
        /// <param name="maxWait">Timeout for the operation itself, possible value
        /// <see cref="InfiniteTimeSpan"/>.
        /// </param>
        /// <returns>Success code.</returns>
        /// <remarks>
        /// If a redo operation could be performed, the transaction state
        /// is committed. This means that the next read or write transaction
        /// can only get a state that is either unchanged or equals the
        /// state he undo operation results in.
        /// </remarks>
        public abstract bool TryRedo(IUndoRedo uR, TimeSpan maxWait);

        /// <summary>
        /// This event is fired when a transaction is finished.
        /// It can be used to implement change notification.
        /// </summary>
        public abstract event VoidFunctor<CfgDeskSolution, TransactionEndEventArgs>
            Changed;

        /// <summary>
        /// Helper arguments for <see cref="Changed"/> event.
        /// </summary>
        [Serializable]
        public abstract class TransactionEndEventArgs : System.EventArgs
        {
            /// <summary>
            /// Gets the transaction number of a transaction.
            /// The transaction number represents the
            /// state of the application after the transaction
            /// is finished. There is no transaction that has
            /// the transaction number 0 which therefore always
            /// indicates that a transaction ended weirdly.
            /// </summary>
            public abstract long TransactionNumber
            {
                get;
            }

            /// <summary>
            /// Gets the transaction that Ended.
            /// </summary>
            public abstract IAccessTransaction Transaction
            {
                get;
            }

            /// <summary>
            /// Gets a value indicating whether the transaction was a write
            /// transaction that performed an undo operation sucessfully.
            /// Will never return true for a read transaction.
            /// </summary>
            public abstract bool WasUndo
            {
                get;
            }

            /// <summary>
            /// Gets a value indicating whether the transaction was a write
            /// transaction that performed a redo operation sucessfully.
            /// Will never return true for a read transaction.
            /// </summary>
            public abstract bool WasRedo
            {
                get;
            }

            /// <summary>
            /// Gets a value indicating whether the transaction was a write
            /// transaction that performed an undo or redo operation sucessfully.
            /// Will never return true for a read transaction.
            /// </summary>
            public bool WasUndoOrRedo
            {
                get
                {
                    // Derived from the two abstract flags; read transactions report both as false,
                    // so this is false too.
                    return WasUndo || WasRedo;
                }
            }

            /// <summary>
            /// Returns the parameter of an undo or redo operation, if any.
            /// </summary>
            public abstract IUndoRedo UndoRedo
            {
                get;
            }

            /// <summary>
            /// Gets a value indicating whether the change state of the
            /// transaction changed.
            /// </summary>
            public abstract bool ChangeStateChanged
            {
                get;
            }

            /// <summary>
            /// Gets an argument helper type that gives
            /// more information about changed <see cref="DataAccessAspect"/>s.
            /// </summary>
            public virtual DataAccessAspect.EventArgs
                GenericAccessAspect
            {
                get
                {
                    // Null means the implementation gives no detail on data-access changes;
                    // listeners should then treat everything as possibly changed.
                    return null;
                }
            }



            /// <summary>
            /// Internal constructor.
            /// </summary>
            protected TransactionEndEventArgs()
            { 
            }
        }
    }
}
