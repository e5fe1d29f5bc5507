using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;

namespace torneTec.Common.Foundation.GraphAlgorithms
{
    /// <summary>Depth-first search along the children of a forest.</summary>
    public static class DepthFirstSearch<T>
    {
        /// <summary>The start nodes and every node reachable from them through Children (each once).</summary>
        public static IReadSet<T> DetermineVisitedNodes(IForest<T> forest, IEnumerable<T> nodes)
        {
            Set<T> visited = new Set<T>();
            Stack<T> open = new Stack<T>(nodes);
            while (open.Count > 0)
            {
                T t = open.Pop();
                if (t == null || visited.IsIn(t))
                {
                    continue;
                }
                visited.Add(t);
                foreach (T child in forest.Children(t))
                {
                    open.Push(child);
                }
            }
            return visited;
        }
    }
}
