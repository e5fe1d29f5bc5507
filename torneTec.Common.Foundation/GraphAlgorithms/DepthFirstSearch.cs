using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.FundamentalTypes;

namespace torneTec.Common.Foundation.GraphAlgorithms
{
    /// <summary>Depth-first search along the children of a forest.</summary>
    public class DepthFirstSearch<T>
    {
        /// <summary>Called for each leaf reached, with the leaf and the node it was reached from.</summary>
        public VoidFunctor<T, T> LeafVisit { get; set; }

        /// <summary>Walks the forest from the given roots, each node once, calling LeafVisit at the leaves.</summary>
        public void Apply(IForest<T> forest, IEnumerable<T> roots)
        {
            Set<T> visited = new Set<T>();
            Stack<Pair<T, T>> open = new Stack<Pair<T, T>>();
            foreach (T root in roots)
            {
                open.Push(new Pair<T, T>(root, default(T)));
            }
            while (open.Count > 0)
            {
                Pair<T, T> p = open.Pop();
                if (p.First == null || visited.IsIn(p.First))
                {
                    continue;
                }
                visited.Add(p.First);
                if (forest.IsLeaf(p.First))
                {
                    if (LeafVisit != null)
                    {
                        LeafVisit(p.First, p.Second);
                    }
                    continue;
                }
                foreach (T child in forest.Children(p.First))
                {
                    open.Push(new Pair<T, T>(child, p.First));
                }
            }
        }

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
