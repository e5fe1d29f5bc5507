using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Misc
{
    /// <summary>
    /// Holds the handlers of an event with a sender and arguments. A struct, so a field of this type
    /// is usable without being created first.
    /// </summary>
    public struct EventWrapper<S, E>
    {
        public event VoidFunctor<S, E> Event;

        /// <summary>Calls every handler; does nothing while none is attached.</summary>
        public void RaiseEvent(S sender, E e)
        {
            VoidFunctor<S, E> handlers = Event;
            if (handlers != null)
            {
                handlers(sender, e);
            }
        }
    }
}
