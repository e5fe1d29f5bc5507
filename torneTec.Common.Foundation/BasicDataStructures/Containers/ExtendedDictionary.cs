using System.Collections;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Function;

namespace torneTec.Common.Foundation.BasicDataStructures.Containers
{
    /// <summary>
    /// A dictionary that is also a function: reading a key that holds no entry answers the value of
    /// the default function for that key (default(V) while none is set) and stores nothing, unless
    /// CacheCaculatedValue is set: then the calculated value is stored under the key.
    /// </summary>
    public class ExtendedDictionary<K, V> : IFunction<K, V>, IEnumerable<KeyValuePair<K, V>>
    {
        private readonly Dictionary<K, V> m_Dict = new Dictionary<K, V>();
        private IFunction<K, V> m_DefaultFunction;

        public V this[K key]
        {
            get
            {
                V v;
                if (m_Dict.TryGetValue(key, out v))
                {
                    return v;
                }
                if (m_DefaultFunction == null)
                {
                    return default(V);
                }
                v = m_DefaultFunction.Apply(key);
                if (CacheCaculatedValue)
                {
                    m_Dict[key] = v;
                }
                return v;
            }
            set
            {
                m_Dict[key] = value;
            }
        }

        public void Set(K key, V value)
        {
            m_Dict[key] = value;
        }

        public void SetDefaultFunction(Functor<K, V> f)
        {
            m_DefaultFunction = f == null ? null : new SimpleFunction<K, V>(f);
        }

        public bool CacheCaculatedValue { get; set; }

        public IFunction<K, V> DefaultFunction
        {
            get { return m_DefaultFunction; }
            set { m_DefaultFunction = value; }
        }

        public void Clear()
        {
            m_Dict.Clear();
        }

        public IEnumerable<K> Keys
        {
            get { return m_Dict.Keys; }
        }

        public bool ContainsKey(K key)
        {
            return m_Dict.ContainsKey(key);
        }

        public bool Remove(K key)
        {
            return m_Dict.Remove(key);
        }

        public V Apply(K key)
        {
            return this[key];
        }

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            return m_Dict.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
