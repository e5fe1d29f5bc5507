using System;

namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>Tells that values of a property (from keys K to values V) may have changed.</summary>
    public class PropertyChangedEventArgs<K, V> : EventArgs
    {
    }
}
