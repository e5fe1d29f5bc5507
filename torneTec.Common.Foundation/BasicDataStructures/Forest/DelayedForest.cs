/*
 * Passes on a source forest's structure unchanged and relays its change notices, delayed when
 * CallDelay is positive. While the forest has listeners, it listens to the source. Each notice
 * restarts one shared timer, so a burst of notices gives a single raise, one CallDelay after the
 * last notice, with that last notice's arguments.
 */
using System;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Forest
{
    /// <summary>The source forest, with its change notices passed on no sooner than CallDelay after the last one.</summary>
    public class DelayedForest<T> : StoreTopNodesEnumerableForestBase<T>
    {
        private readonly IForest<T> m_Source;
        private System.Threading.Timer m_Timer;
        private ForestChangedEventArgs<T> m_Pending;

        public DelayedForest(IForest<T> source)
        {
            m_Source = source;
            ChangedWrapper.ConnectFunctor = delegate(bool b) { m_Source.Changed += SourceChanged; };
            ChangedWrapper.UnConnectFunctor = delegate(bool b) { m_Source.Changed -= SourceChanged; };
        }

        public TimeSpan CallDelay { get; set; }

        private void SourceChanged(IForest<T> f, ForestChangedEventArgs<T> e)
        {
            if (CallDelay <= TimeSpan.Zero)
            {
                RaiseEvent(e);
                return;
            }
            m_Pending = e;
            if (m_Timer == null)
                m_Timer = new System.Threading.Timer(delegate { RaiseEvent(m_Pending); });
            // Restarts the one-shot timer (infinite period). With a 500 ms delay, notices at 0 ms
            // and 300 ms raise once, near 800 ms, on a thread-pool thread.
            m_Timer.Change(CallDelay, System.Threading.Timeout.InfiniteTimeSpan);
        }

        public override IEnumerable<T> TopNodes
        {
            get { return m_Source.TopNodes; }
        }

        public override IEnumerable<T> Children(T t)
        {
            return m_Source.Children(t);
        }

        public override bool IsLeaf(T t)
        {
            return m_Source.IsLeaf(t);
        }
    }
}
