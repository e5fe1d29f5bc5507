/*
 * Builds a new NTuple for each key from the values of the added properties, one value per
 * property, in the order AddProperty was called.
 */
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.FundamentalTypes;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>The values of several properties for one key, as an NTuple in the order they were added.</summary>
    public class NTupleProperty<K, V, W> : ExtensibleInformationProperty<K, W>
    {
        private readonly List<IProperty<K, V>> m_Properties = new List<IProperty<K, V>>();

        public NTupleProperty()
        {
            SetGetterFunction(delegate(K k)
            {
                NTuple<V> t = new NTuple<V>();
                foreach (IProperty<K, V> p in m_Properties)
                    t.Add(p == null ? default(V) : p.GetValue(k));
                // W has to be NTuple<V> or a type it converts to by reference; any other W makes
                // this cast throw InvalidCastException.
                return (W)(object)t;
            });
        }

        public void AddProperty(IProperty<K, V> p)
        {
            m_Properties.Add(p);
        }
    }
}
