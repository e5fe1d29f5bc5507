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

        IFunction<K, V> GetterFunction { get; }

        void SetAdditionalInformation(string name, object value);
    }
}
