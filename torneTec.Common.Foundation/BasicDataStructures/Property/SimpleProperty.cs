using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Function;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>A property whose values are read through an exchangeable getter function.</summary>
    public class SimpleProperty<K, V> : IProperty<K, V>
    {
        public IFunction<K, V> GetterFunction { get; set; }

        public void SetGetterFunction(Functor<K, V> f)
        {
            GetterFunction = new SimpleFunction<K, V>(f);
        }

        public V GetValue(K key)
        {
            return GetterFunction.Apply(key);
        }
    }
}
