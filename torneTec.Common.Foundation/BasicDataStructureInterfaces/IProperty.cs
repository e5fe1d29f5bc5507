namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>A value per key, read through the property.</summary>
    public interface IProperty<K, V>
    {
        V GetValue(K key);
    }
}
