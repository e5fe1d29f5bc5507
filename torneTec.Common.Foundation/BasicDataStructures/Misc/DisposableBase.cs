using System;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Misc
{
    /// <summary>
    /// Base of objects that release what they hold in an overridable Dispose. Dispose raises
    /// DisposeEvent once. The object starts with one reference, held by its creator.
    /// </summary>
    public abstract class DisposableBase : IDisposable
    {
        private int m_RefCounter = 1;
        private bool m_Disposed;

        public event VoidFunctor<DisposableBase, EventArgs> DisposeEvent;

        /// <summary>Drops one reference without disposing, also when none is left.</summary>
        public void DecrementRefCounterNoFree()
        {
            m_RefCounter--;
        }

        /// <summary>
        /// Puts value into field: value gains a reference, the object field held loses one and is
        /// disposed when none is left.
        /// </summary>
        public static void ReplaceAndReferenceCount<T>(ref T field, T value) where T : class
        {
            if (ReferenceEquals(field, value))
            {
                return;
            }
            DisposableBase added = value as DisposableBase;
            if (added != null)
            {
                added.m_RefCounter++;
            }
            DisposableBase removed = field as DisposableBase;
            field = value;
            if (removed != null && --removed.m_RefCounter <= 0)
            {
                removed.Dispose();
            }
        }

        public virtual void Dispose()
        {
            if (m_Disposed)
            {
                return;
            }
            m_Disposed = true;
            VoidFunctor<DisposableBase, EventArgs> handlers = DisposeEvent;
            DisposeEvent = null;
            if (handlers != null)
            {
                handlers(this, EventArgs.Empty);
            }
        }
    }
}
