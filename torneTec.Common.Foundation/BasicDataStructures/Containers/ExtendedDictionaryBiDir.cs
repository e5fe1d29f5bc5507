using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructures.Containers
{
    /// <summary>An extended dictionary used as a table of keys to values.</summary>
    public class ExtendedDictionaryBiDir<K, V> : ExtendedDictionary<K, V>
    {
        /// <summary>The keys whose value is v.</summary>
        public IEnumerable<K> GetRelatedBackward(V v)
        {
            foreach (KeyValuePair<K, V> entry in this)
            {
                if (EqualityComparer<V>.Default.Equals(entry.Value, v))
                {
                    yield return entry.Key;
                }
            }
        }
    }
}
