using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>A set that can be read and watched.</summary>
    public interface IReadSet<T> : IEnumerable<T>
    {
        event VoidFunctor<IReadSet<T>, ReadSetChangedEventArgs<T>> Changed;

        long Count { get; }

        bool IsIn(T t);
    }
}
