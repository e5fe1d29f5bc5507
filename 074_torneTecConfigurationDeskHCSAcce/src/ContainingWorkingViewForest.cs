using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.HostCoreServer.SystemConfiguration;
using System.Collections;
using System.Collections.Generic;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
    /// <summary>
    /// Builds the relationship between blocks or links and the arrangements containing them.
    /// </summary>
    /// <typeparam name="T">The encapsulated type.</typeparam>
    public class ContainingWorkingViewForest<T> : StoreTopNodesEnumerableForestBase<T>
    {
        /// <summary>
        /// Represents a system configuration.
        /// </summary>
        private ISystemConfiguration m_SystemConfiguration;

        public ContainingWorkingViewForest(ISystemConfiguration systemConfiguration)
        {
            m_SystemConfiguration = systemConfiguration;
        }

        /// <summary>
        /// Returns a collection of child nodes of the specified node.
        /// </summary>
        /// <param name="t">The node whose child nodes should be enumerated.</param>
        /// <returns>
        /// A collection of child nodes of <paramref name="t"/>. An empty collection is returned
        /// if there are no child nodes.
        /// </returns>
        public override IEnumerable<T> Children(T t)
        {
            // A node is checked as a block first, so an object that is both a block and a link is
            // only matched against arrangement blocks.
            IBlock node = t as IBlock;
            if (node != null && m_SystemConfiguration != null)
            {
                // get all arrangements that encapsulate node
                return new Common.Foundation.BasicDataStructures.Enumerable.FilterEnumerable<T>(
                    Common.Foundation.BasicDataStructures.Enumerable.WrapTypelessEnumerable<T>.Create(m_SystemConfiguration.GetArrangements()),
                    delegate (T t1)
                    {
                        // The arrangement list is wrapped without a type check, so entries that
                        // are not IArrangement are dropped here instead of failing a cast.
                        IArrangement arrangement = t1 as IArrangement;
                        if (arrangement == null)
                        {
                            return false;
                        }
                        // The filter captures node and runs lazily, so membership is tested
                        // against the arrangements as they stand when the result is enumerated.
                        return arrangement.Blocks.Contains(node);
                    });
            }
            else
            {
                ILink link = t as ILink;
                if (link != null && m_SystemConfiguration != null)
                {
                    // get all arrangements that contain link
                    return new Common.Foundation.BasicDataStructures.Enumerable.FilterEnumerable<T>(
                        Common.Foundation.BasicDataStructures.Enumerable.WrapTypelessEnumerable<T>.Create(m_SystemConfiguration.GetArrangements()),
                        delegate (T t1)
                        {
                            IArrangement arrangement = t1 as IArrangement;
                            if (arrangement == null)
                            {
                                return false;
                            }
                            // Matching is by link membership, so a link shared by several
                            // arrangements yields each of those arrangements as a child.
                            return arrangement.Links.Contains(link);
                        });
                }
            }
            return new Common.Foundation.BasicDataStructures.Enumerable.EmptyEnumerable<T>();
        }
    }
}
