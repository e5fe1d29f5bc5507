/*
 * Shows a source forest with only the nodes the filter property accepts, and relays the source's
 * change notices while it has listeners. Filtering works one level at a time, so the subtree of a
 * rejected node is never reached.
 */
using System.Linq;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Forest
{
    /// <summary>The forest without the nodes (and their subtrees) the filter property rejects.</summary>
    public class FilteredForest<T> : StoreTopNodesEnumerableForestBase<T>
    {
        private readonly IForest<T> m_Source;
        private readonly IProperty<T, bool> m_Filter;

        public FilteredForest(IForest<T> source, IProperty<T, bool> filter)
        {
            m_Source = source;
            m_Filter = filter;
            ChangedWrapper.ConnectFunctor = delegate(bool b) { m_Source.Changed += SourceChanged; };
            ChangedWrapper.UnConnectFunctor = delegate(bool b) { m_Source.Changed -= SourceChanged; };
        }

        private void SourceChanged(IForest<T> f, ForestChangedEventArgs<T> e)
        {
            RaiseEvent(e);
        }

        public override IEnumerable<T> TopNodes
        {
            // ToList runs the filter once, when the property is read, and gives a snapshot rather
            // than a live view.
            get { return m_Source.TopNodes.Where(m_Filter.GetValue).ToList(); }
        }

        public override IEnumerable<T> Children(T t)
        {
            return m_Source.Children(t).Where(m_Filter.GetValue).ToList();
        }

        public override bool IsLeaf(T t)
        {
            // A node whose source children are all rejected counts as a leaf here.
            return !Children(t).Any();
        }
    }
}
