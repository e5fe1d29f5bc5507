using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>
    /// A property that keeps the values it calculated until the forest or leaf property it reads changes.
    /// </summary>
    public class CacheProperty<K, V> : ExtensibleInformationProperty<K, V>, IInheritProperty<K, V, object>
    {
        private readonly Dictionary<K, V> m_Cache = new Dictionary<K, V>();

        /// <summary>
        /// Leaves take the leaf property's value; an inner node the combine functor's value, which reads the
        /// children through this property (so through the cache).
        /// </summary>
        public static IInheritProperty<K, V, object> CreateInheritProperty(IForest<K> forest, IProperty<K, V> leafProperty,
            Functor<K, IFunction<K, V>, V> combine, IForest<K> parentsForest)
        {
            CacheProperty<K, V> p = new CacheProperty<K, V>();
            p.SetGetterFunction(delegate(K k)
            {
                V v;
                if (!p.m_Cache.TryGetValue(k, out v))
                {
                    v = forest.IsLeaf(k) ? leafProperty.GetValue(k) : combine(k, p.Inner);
                    p.m_Cache[k] = v;
                }
                return v;
            });
            p.Inner = new Function.SimpleFunction<K, V>(p.GetValue);
            forest.Changed += delegate { p.m_Cache.Clear(); };
            leafProperty.Changed += delegate { p.m_Cache.Clear(); };
            if (parentsForest != null)
                parentsForest.Changed += delegate { p.m_Cache.Clear(); };
            return p;
        }

        private IFunction<K, V> Inner { get; set; }
    }
}
