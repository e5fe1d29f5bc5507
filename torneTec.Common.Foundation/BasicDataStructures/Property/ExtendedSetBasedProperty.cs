using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>One value for the keys whose image under the functor is in a set, another for all others.</summary>
    public class ExtendedSetBasedProperty<K, M, V> : SimpleProperty<K, V>
    {
        public ExtendedSetBasedProperty(Functor<K, M> functor, IReadSet<M> set, V inSetValue, V notInSetValue)
        {
            SetGetterFunction(delegate(K k) { return set.IsIn(functor(k)) ? inSetValue : notInSetValue; });
        }
    }
}
