using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Forest
{
    /// <summary>The leaves of a forest below (or at) each of the given nodes.</summary>
    public static class ForestLeafEnumerable
    {
        public static IEnumerable<T> Create<T>(IForest<T> forest, IEnumerable<T> nodes)
        {
            foreach (T node in nodes)
            {
                if (forest.IsLeaf(node))
                    yield return node;
                else
                    foreach (T leaf in Create(forest, forest.Children(node)))
                        yield return leaf;
            }
        }
    }
}
