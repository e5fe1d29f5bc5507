using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.HostCoreServer.DataAccessService;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
    /// <summary>
    /// Wraps a data model tree to the IForest interface.
    /// </summary>
    public sealed class DataAccessServiceTreeForest<T> : StoreTopNodesEnumerableForestBase<T>
    {
        /// <summary>
        /// The wrapped tree.
        /// </summary>
        private ITree<T> m_Tree;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tree">Tree to wrap</param>
        public DataAccessServiceTreeForest(ITree<T> tree)
        {
            m_Tree = tree;
        }

        /// <summary>
        /// Returns the children of node t.
        /// </summary>
        /// <param name="t">Node</param>
        /// <returns>Children of node t.</returns>
        public override IEnumerable<T> Children(T t)
        {
            // Children and IsLeaf both pass straight through to the wrapped tree, so they stay
            // consistent only as far as the tree's own answers agree.
            return m_Tree.GetChildrenForNode(t);
        }

        /// <summary>
        /// Indicates if the node is a leaf.
        /// </summary>
        /// <param name="t">Node</param>
        /// <returns>True if leaf. </returns>
        public override bool IsLeaf(T t)
        {
            // IsLeaf is overridden so the view can decide on expanders without enumerating
            // children.
            return !m_Tree.HasChildren(t);
        }
    }
}
