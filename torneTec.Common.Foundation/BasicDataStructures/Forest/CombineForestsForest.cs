using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;

namespace torneTec.Common.Foundation.BasicDataStructures.Forest
{
    /// <summary>
    /// The union of several forests: the top nodes of all of them, and as children of a node its
    /// children in each forest, in the order the forests were added. A change of any of them is a
    /// change of this forest; it listens to them only while it has listeners itself.
    /// </summary>
    public class CombineForestsForest<T> : StoreTopNodesEnumerableForestBase<T>
    {
        private readonly List<IForest<T>> m_Forests = new List<IForest<T>>();
        private bool m_Connected;

        public CombineForestsForest()
        {
            ChangedWrapper.ConnectFunctor = delegate(bool b) { Connect(b); };
            ChangedWrapper.UnConnectFunctor = delegate(bool b) { Connect(b); };
        }

        private void Connect(bool connect)
        {
            m_Connected = connect;
            foreach (IForest<T> forest in m_Forests)
            {
                if (connect)
                    forest.Changed += ForestChanged;
                else
                    forest.Changed -= ForestChanged;
            }
        }

        public void AddForest(IForest<T> forest)
        {
            m_Forests.Add(forest);
            if (m_Connected)
                forest.Changed += ForestChanged;
        }

        private void ForestChanged(IForest<T> forest, ForestChangedEventArgs<T> e)
        {
            RaiseEvent(e);
        }

        public override IEnumerable<T> TopNodes
        {
            get
            {
                List<IEnumerable<T>> topNodes = new List<IEnumerable<T>>();
                foreach (IForest<T> forest in m_Forests)
                {
                    topNodes.Add(forest.TopNodes);
                }
                return new JoinEnumerables<T>(topNodes);
            }
        }

        public override IEnumerable<T> Children(T t)
        {
            List<IEnumerable<T>> children = new List<IEnumerable<T>>();
            foreach (IForest<T> forest in m_Forests)
            {
                children.Add(forest.Children(t));
            }
            return new JoinEnumerables<T>(children);
        }
    }
}
