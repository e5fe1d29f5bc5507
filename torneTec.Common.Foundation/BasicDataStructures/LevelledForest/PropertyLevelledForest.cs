using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.LevelledForest
{
    /// <summary>
    /// A levelled forest over the objects of a pool, grouped by one property per level: the nodes of
    /// level n are the values of the n-th property added. Converter makes a node of a value,
    /// ChildConverter a node of a value under its parent node.
    /// </summary>
    public class PropertyLevelledForest<K, V> : ILevelledForest<K>
    {
        private readonly List<IProperty<K, V>> m_Properties = new List<IProperty<K, V>>();

        public IReadSet<K> ObjectPool { get; set; }

        public Functor<V, K> Converter { get; set; }

        public Functor<K, V, K> ChildConverter { get; set; }

        private IEqualityComparer<K> m_DefaultEqualityComparer;

        public void AddProperty(IProperty<K, V> property)
        {
            m_Properties.Add(property);
        }

        public void SetDefaultEqualityComparer(IEqualityComparer<K> comparer)
        {
            m_DefaultEqualityComparer = comparer;
        }
    }
}
