using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>One value for the keys in a set, another for all others.</summary>
    public class SetBasedProperty<K, V> : SimpleProperty<K, V>
    {
        public SetBasedProperty(IReadSet<K> set, V inSetValue, V notInSetValue)
        {
            SetGetterFunction(delegate(K k) { return set.IsIn(k) ? inSetValue : notInSetValue; });
        }
    }
}
