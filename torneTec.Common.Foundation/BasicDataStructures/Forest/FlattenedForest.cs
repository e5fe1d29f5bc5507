/*
 * Presents a source forest with the rejected nodes spliced out: where a node fails the keep test,
 * its kept descendants take its place, at any depth.
 */
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Forest
{
    /// <summary>
    /// The nodes of a forest that a filter keeps; a node left out is replaced by its kept descendants.
    /// </summary>
    public class FlattenedForest<T> : StoreTopNodesEnumerableForestBase<T>
    {
        private readonly IForest<T> m_Source;
        private readonly Functor<T, bool> m_Keep;

        public FlattenedForest(IForest<T> source, Functor<T, bool> keep)
        {
            m_Source = source;
            m_Keep = keep;
        }

        public FlattenedForest(IForest<T> source, IProperty<T, bool> keep)
            : this(source, keep.GetValue)
        {
        }

        public override IEnumerable<T> TopNodes
        {
            get { return Flatten(m_Source.TopNodes); }
            set { }
        }

        public override IEnumerable<T> Children(T t)
        {
            return Flatten(m_Source.Children(t));
        }

        /// <summary>
        /// Lazy and recursive: a rejected node is replaced by the flattened sequence of its source
        /// children. For example, top nodes A (rejected, with children B kept and C rejected, where
        /// C has a kept child D) and E (kept) give B, D, E. Kept nodes are not descended into here;
        /// Children does that when asked.
        /// </summary>
        private IEnumerable<T> Flatten(IEnumerable<T> nodes)
        {
            foreach (T node in nodes)
            {
                if (m_Keep(node))
                    yield return node;
                else
                    foreach (T kept in Flatten(m_Source.Children(node)))
                        yield return kept;
            }
        }
    }
}
