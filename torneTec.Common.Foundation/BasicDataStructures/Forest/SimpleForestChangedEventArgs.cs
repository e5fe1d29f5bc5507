/*
 * Answers, for each node, whether its children changed, by looking the node up in a table of
 * booleans. CreateChildrenChanged builds that table from a sequence of nodes and marks each one
 * true, so a repeated node is simply set again.
 */
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;

namespace torneTec.Common.Foundation.BasicDataStructures.Forest
{
    /// <summary>Forest change arguments from a table of the nodes whose children changed.</summary>
    public class SimpleForestChangedEventArgs<T> : ForestChangedEventArgs<T>
    {
        /// <summary>
        /// No default function is set, so a node missing from the table reads as false instead of
        /// throwing.
        /// </summary>
        private ExtendedDictionary<T, bool> m_ChildrenChanged = new ExtendedDictionary<T, bool>();

        public static ForestChangedEventArgs<T> CreateChildrenChanged(IEnumerable<T> nodes)
        {
            ExtendedDictionaryBiDir<T, bool> changed = new ExtendedDictionaryBiDir<T, bool>();
            foreach (T t in nodes)
            {
                changed[t] = true;
            }
            SimpleForestChangedEventArgs<T> e = new SimpleForestChangedEventArgs<T>();
            e.SetChildrenChanged(changed);
            return e;
        }

        public void SetChildrenChanged(ExtendedDictionaryBiDir<T, bool> childrenChanged)
        {
            m_ChildrenChanged = childrenChanged;
        }

        public override bool ChildrenChanged(T t)
        {
            // Null is answered false before the lookup, since a Dictionary key cannot be null.
            return t != null && m_ChildrenChanged[t];
        }
    }
}
