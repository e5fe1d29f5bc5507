using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructures.Containers
{
    /// <summary>An extended dictionary used as a table of keys to values.</summary>
    public class ExtendedDictionaryBiDir<K, V> : ExtendedDictionary<K, V>
    {
        /// <summary>The keys that hold the value v.</summary>
        public IEnumerable<K> GetRelatedBackward(V v)
        {
            foreach (KeyValuePair<K, V> kV in this)
                if (EqualityComparer<V>.Default.Equals(kV.Value, v))
                    yield return kV.Key;
        }
    }
}
