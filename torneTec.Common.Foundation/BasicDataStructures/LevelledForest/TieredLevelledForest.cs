/*
 * Builds one forest from an ordered list of level forests. The top nodes come from the first
 * level, and a node's children come from the first level in which that node is not a leaf. While
 * it has listeners, it subscribes to every level and relays their change notices.
 */
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Forest;

namespace torneTec.Common.Foundation.BasicDataStructures.LevelledForest
{
    /// <summary>
    /// A forest of levels: the top nodes are those of the first level; a node's children are its children in
    /// the first level where it has any.
    /// </summary>
    public class TieredLevelledForest<T> : StoreTopNodesEnumerableForestBase<T>, ILevelledForest<T>
    {
        private readonly List<IForest<T>> m_Levels = new List<IForest<T>>();

        public TieredLevelledForest()
        {
            // Both functors ignore their argument: connecting always subscribes and disconnecting
            // always unsubscribes.
            ChangedWrapper.ConnectFunctor = delegate(bool b) { Connect(true); };
            ChangedWrapper.UnConnectFunctor = delegate(bool b) { Connect(false); };
        }

        private void Connect(bool connect)
        {
            foreach (IForest<T> level in m_Levels)
            {
                if (connect)
                    level.Changed += LevelChanged;
                else
                    level.Changed -= LevelChanged;
            }
        }

        private void LevelChanged(IForest<T> f, ForestChangedEventArgs<T> e)
        {
            RaiseEvent(e);
        }

        public void AddLevel(IForest<T> level)
        {
            m_Levels.Add(level);
        }

        public override IEnumerable<T> TopNodes
        {
            // With no levels, the stored top nodes are used; these are empty unless set through
            // the base.
            get { return m_Levels.Count == 0 ? base.TopNodes : m_Levels[0].TopNodes; }
        }

        public override IEnumerable<T> Children(T t)
        {
            // Suppose node n is a leaf in level L1 and has children x and y in level L2: the
            // answer is x, y. If L1 also gave n children, L2 would never be consulted.
            foreach (IForest<T> level in m_Levels)
            {
                if (!level.IsLeaf(t))
                    return level.Children(t);
            }
            return base.Children(t);
        }
    }
}
