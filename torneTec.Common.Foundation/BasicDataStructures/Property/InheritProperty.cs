using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>
    /// The leaf property's value of the node itself or, while the stop functor does not accept it, of the
    /// nearest ancestor in the forest whose value it accepts (then combined with the node). Where no node
    /// up to the top is accepted, the new-invalid functor gives the value.
    /// </summary>
    public class InheritProperty<K, V, W> : ExtensibleInformationProperty<K, V>, IInheritProperty<K, V, W>
    {
        public InheritProperty(IProperty<K, V> leafProperty, Functor<K, V, bool> stop, IForest<K> forest,
            Functor<K, V, V> combine, Functor<K, V, V> newInvalid, W parameter)
        {
            SetGetterFunction(delegate(K k)
            {
                List<K> path = PathTo(forest, forest.TopNodes, k);
                V v = leafProperty.GetValue(k);
                if (path == null)
                    return stop(k, v) ? combine(k, v) : newInvalid(k, v);
                for (int i = path.Count - 1; i >= 0; i--)
                {
                    v = leafProperty.GetValue(path[i]);
                    if (stop(path[i], v))
                        return combine(k, v);
                }
                return newInvalid(k, v);
            });
        }

        /// <summary>The nodes from a top node down to t, or null if t is not in the forest.</summary>
        internal static List<K> PathTo(IForest<K> forest, IEnumerable<K> nodes, K t)
        {
            foreach (K n in nodes)
            {
                if (EqualityComparer<K>.Default.Equals(n, t))
                    return new List<K> { n };
                if (forest.IsLeaf(n))
                    continue;
                List<K> path = PathTo(forest, forest.Children(n), t);
                if (path != null)
                {
                    path.Insert(0, n);
                    return path;
                }
            }
            return null;
        }
    }
}
