using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.FundamentalTypes;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>
    /// Keyed by (key, value): the wrapped property's value of the key where it is a V, else the given value
    /// passes through.
    /// </summary>
    public class BypassProperty<K, V, K2, V2> : SimpleProperty<Pair<K, V>, V>
    {
        public BypassProperty(IProperty<K2, V2> property)
        {
            SetGetterFunction(delegate(Pair<K, V> p)
            {
                object v = property.GetValue((K2)(object)p.First);
                return v is V ? (V)v : p.Second;
            });
        }
    }
}
