using torneTec.Common.Foundation.FundamentalTypes;

namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>A value per key, read through the property.</summary>
    public interface IProperty<K, V>
    {
        V GetValue(K key);

        /// <summary>Raised when values may have changed.</summary>
        event VoidFunctor<object, PropertyChangedEventArgs<K, V>> Changed;

        /// <summary>Information about the property itself ("Caption", "Description", "Image", ...); null if none.</summary>
        object AdditionalInformation(string name);

        /// <summary>Computes the value of a key; null if the property has no getter.</summary>
        IFunction<K, V> GetterFunction { get; }

        /// <summary>Sets the value of a key (the pair's first) to the pair's second; false if refused. Null if values cannot be set.</summary>
        IFunction<Pair<K, V>, bool> SetterFunction { get; }

        /// <summary>Gives the type of the values a key can take.</summary>
        IFunction<K, IType> ValueTypeFunction { get; }

        void SetAdditionalInformation(string name, object value);
    }
}
