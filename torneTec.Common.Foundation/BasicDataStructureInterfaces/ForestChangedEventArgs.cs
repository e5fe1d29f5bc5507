using System;

namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>Tells which nodes of a forest have other children now.</summary>
    public abstract class ForestChangedEventArgs<T> : EventArgs
    {
        public abstract bool ChildrenChanged(T t);
    }
}
