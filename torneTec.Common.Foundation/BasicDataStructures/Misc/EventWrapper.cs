using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Misc
{
    /// <summary>
    /// Holds the handlers of an event with a sender and arguments. A struct, so a field of this type
    /// is usable without being created first. ConnectFunctor runs when the first handler is attached
    /// (argument true), UnConnectFunctor when the last one is removed (argument false), so the owner
    /// listens to its sources only while someone listens to it.
    /// </summary>
    public struct EventWrapper<S, E>
    {
        private VoidFunctor<S, E> m_Handlers;

        public VoidFunctor<bool> ConnectFunctor;

        public VoidFunctor<bool> UnConnectFunctor;

        public event VoidFunctor<S, E> Event
        {
            add
            {
                bool wasEmpty = m_Handlers == null;
                m_Handlers += value;
                if (wasEmpty && m_Handlers != null && ConnectFunctor != null)
                {
                    ConnectFunctor(true);
                }
            }
            remove
            {
                bool wasEmpty = m_Handlers == null;
                m_Handlers -= value;
                if (!wasEmpty && m_Handlers == null && UnConnectFunctor != null)
                {
                    UnConnectFunctor(false);
                }
            }
        }

        /// <summary>Calls every handler; does nothing while none is attached.</summary>
        public void RaiseEvent(S sender, E e)
        {
            VoidFunctor<S, E> handlers = m_Handlers;
            if (handlers != null)
            {
                handlers(sender, e);
            }
        }
    }
}
