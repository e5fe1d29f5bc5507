using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>A property whose value of a node follows from the values of other nodes of a forest.</summary>
    public interface IInheritProperty<K, V, W> : IProperty<K, V>
    {
    }
}
