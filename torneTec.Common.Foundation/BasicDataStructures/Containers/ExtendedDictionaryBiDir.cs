namespace torneTec.Common.Foundation.BasicDataStructures.Containers
{
    /// <summary>An extended dictionary used as a table of keys to values.</summary>
    public class ExtendedDictionaryBiDir<K, V> : ExtendedDictionary<K, V>
    {
    }
}
