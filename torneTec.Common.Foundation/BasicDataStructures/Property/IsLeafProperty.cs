using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>Whether a node is a leaf of the forest.</summary>
    public class IsLeafProperty<T> : SimpleProperty<T, bool>
    {
        public IsLeafProperty(IForest<T> forest)
        {
            SetGetterFunction(forest.IsLeaf);
        }
    }
}
