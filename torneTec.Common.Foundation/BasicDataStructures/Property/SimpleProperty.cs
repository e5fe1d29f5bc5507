/*
 * Holds a property as three exchangeable functions (getter, setter and value type), a table of
 * named additional information and a Changed event. The Set...Function methods wrap a plain
 * delegate in a SimpleFunction, and GetValue applies the getter. Only RaiseEvent raises Changed,
 * so whatever changes the values has to call it.
 */
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Function;
using torneTec.Common.Foundation.FundamentalTypes;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>A property whose values are read through an exchangeable getter function.</summary>
    public class SimpleProperty<K, V> : IProperty<K, V>
    {
        private readonly Dictionary<string, object> m_AdditionalInformation = new Dictionary<string, object>();

        public IFunction<K, V> GetterFunction { get; set; }

        public IFunction<Pair<K, V>, bool> SetterFunction { get; set; }

        public IFunction<K, IType> ValueTypeFunction { get; set; }

        public event VoidFunctor<object, PropertyChangedEventArgs<K, V>> Changed;

        /// <summary>A new property with no getter, setter or value type yet.</summary>
        public static SimpleProperty<K, V> CreateWithDictionary()
        {
            return new SimpleProperty<K, V>();
        }

        public void SetGetterFunction(Functor<K, V> f)
        {
            GetterFunction = new SimpleFunction<K, V>(f);
        }

        public void SetSetterFunction(Functor<Pair<K, V>, bool> f)
        {
            SetterFunction = new SimpleFunction<Pair<K, V>, bool>(f);
        }

        public void SetValueTypeFunction(Functor<K, IType> f)
        {
            ValueTypeFunction = new SimpleFunction<K, IType>(f);
        }

        public V GetValue(K key)
        {
            // The getter has to be set before the first read; with none set, this throws
            // NullReferenceException.
            return GetterFunction.Apply(key);
        }

        /// <summary>Tells the listeners that values changed; null arguments mean every value may have.</summary>
        public void RaiseEvent(PropertyChangedEventArgs<K, V> eA)
        {
            // The event is copied into a local first, so a handler removed between the null test
            // and the call cannot leave a null to invoke.
            VoidFunctor<object, PropertyChangedEventArgs<K, V>> handlers = Changed;
            if (handlers != null)
            {
                handlers(this, eA);
            }
        }

        public void SetAdditionalInformation(string name, object value)
        {
            // A second call with the same name replaces the earlier value.
            m_AdditionalInformation[name] = value;
        }

        public object AdditionalInformation(string name)
        {
            object value;
            // A name that was never set gives null, the same as a name set to null.
            return m_AdditionalInformation.TryGetValue(name, out value) ? value : null;
        }
    }
}
