using System.Collections.Generic;

namespace torneTec.HostCoreServer.DataAccessService
{
    /// <summary>
    /// Shown members only read the structure and never change it: children, siblings, and two
    /// existence checks for each node. For any node, HasChildren is expected to agree with whether
    /// GetChildrenForNode returns items, and HasSiblings with GetSiblingsForNode.
    /// </summary>
    public interface ITree<T>
	{
		/// <summary>
		/// Gets the child nodes of the given node.
		/// </summary>
		/// <param name="node">node to get the child nodes</param>
		/// <returns>collection of child nodes</returns>
		IEnumerable<T> GetChildrenForNode(T node);

        /// <summary>
        /// Gets the sibling nodes of the given node.
        /// </summary>
        /// <param name="node">node to get the sibling nodes</param>
        /// <returns>collection of sibling nodes</returns>
        IEnumerable<T> GetSiblingsForNode(T node);

        /// <summary>
        /// Determines whether the given node has child nodes.
        /// </summary>
        /// <param name="node">node to test for existence of child nodes</param>
        /// <returns><c>true</c> if the node has child nodes, otherwise <c>false</c></returns>
        bool HasChildren(T node);

        /// <summary>
        /// Determines whether the given node has sibling nodes.
        /// </summary>
        /// <param name="node">node to test for existence of sibling nodes</param>
        /// <returns><c>true</c> if the node has sibling nodes, otherwise <c>false</c></returns>
        bool HasSiblings(T node);
    }
}
