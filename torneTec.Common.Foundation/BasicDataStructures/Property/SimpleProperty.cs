using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Function;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>A property whose values are read through an exchangeable getter function.</summary>
    public class SimpleProperty<K, V> : IProperty<K, V>
    {
        private readonly Dictionary<string, object> m_AdditionalInformation = new Dictionary<string, object>();

        public IFunction<K, V> GetterFunction { get; set; }

        public event VoidFunctor<object, PropertyChangedEventArgs<K, V>> Changed;

        public void SetGetterFunction(Functor<K, V> f)
        {
            GetterFunction = new SimpleFunction<K, V>(f);
        }

        public IFunction<K, System.Type> ValueTypeFunction { get; set; }

        public void SetValueTypeFunction(Functor<K, System.Type> f)
        {
            ValueTypeFunction = new SimpleFunction<K, System.Type>(f);
        }

        public V GetValue(K key)
        {
            return GetterFunction.Apply(key);
        }

        public void SetAdditionalInformation(string name, object value)
        {
            m_AdditionalInformation[name] = value;
        }

        public object AdditionalInformation(string name)
        {
            object value;
            return m_AdditionalInformation.TryGetValue(name, out value) ? value : null;
        }
    }
}
