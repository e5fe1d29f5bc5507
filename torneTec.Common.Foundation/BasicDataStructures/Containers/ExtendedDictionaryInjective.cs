using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructures.Containers
{
    /// <summary>
    /// An extended dictionary whose stored values stand under one key each, so a value leads back to
    /// its key (Reverse; default(K) for a value not stored).
    /// </summary>
    public class ExtendedDictionaryInjective<K, V> : ExtendedDictionary<K, V>
    {
        private readonly Dictionary<V, K> m_Reverse = new Dictionary<V, K>();

        public new V this[K key]
        {
            get
            {
                return base[key];
            }
            set
            {
                if (ContainsKey(key) && base[key] != null)
                {
                    m_Reverse.Remove(base[key]);
                }
                base[key] = value;
                if (value != null)
                {
                    m_Reverse[value] = key;
                }
            }
        }

        public K Reverse(V value)
        {
            K key;
            if (value != null && m_Reverse.TryGetValue(value, out key))
            {
                return key;
            }
            return default(K);
        }
    }
}
