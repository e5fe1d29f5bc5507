using System.Collections;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructures.Misc;

namespace torneTec.Common.Foundation.BasicDataStructures.Forest
{
    /// <summary>
    /// Base of forests that store their top nodes; a subclass gives the children (none here). The Changed event
    /// is held in ChangedWrapper, whose connect functors a subclass sets to listen to its sources
    /// only while the forest has listeners.
    /// </summary>
    public class StoreTopNodesEnumerableForestBase<T> : DisposableBase, IForest<T>
    {
        private IEnumerable<T> m_TopNodes = new EmptyEnumerable<T>();

        protected EventWrapper<IForest<T>, ForestChangedEventArgs<T>> ChangedWrapper;

        protected StoreTopNodesEnumerableForestBase()
        {
        }

        public StoreTopNodesEnumerableForestBase(IEnumerable<T> topNodes)
        {
            TopNodes = topNodes;
        }

        public event VoidFunctor<IForest<T>, ForestChangedEventArgs<T>> Changed
        {
            add { ChangedWrapper.Event += value; }
            remove { ChangedWrapper.Event -= value; }
        }

        /// <summary>The top nodes; null is stored as no top nodes.</summary>
        public virtual IEnumerable<T> TopNodes
        {
            get { return m_TopNodes; }
            set { m_TopNodes = value ?? new EmptyEnumerable<T>(); }
        }

        /// <summary>Sets the top nodes from an untyped sequence.</summary>
        public void SetTopNodes(IEnumerable topNodes)
        {
            TopNodes = WrapTypelessEnumerable<T>.Create(topNodes);
        }

        public virtual IEnumerable<T> Children(T t)
        {
            return new EmptyEnumerable<T>();
        }

        public IEnumerable<IEnumerable<T>> Children(IEnumerable<T> eN)
        {
            foreach (T t in eN)
            {
                yield return Children(t);
            }
        }

        public virtual bool IsLeaf(T t)
        {
            return !CompareEnumerables.HasAtLeastCountValues(Children(t), 1);
        }

        public IEnumerable<bool> IsLeaf(IEnumerable<T> eN)
        {
            foreach (T t in eN)
            {
                yield return IsLeaf(t);
            }
        }

        /// <summary>Tells the listeners of a change; null arguments: anything may have changed.</summary>
        public void RaiseEvent(ForestChangedEventArgs<T> e)
        {
            ChangedWrapper.RaiseEvent(this, e);
        }
    }
}
