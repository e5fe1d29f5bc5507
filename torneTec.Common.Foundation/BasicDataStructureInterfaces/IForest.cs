using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>A forest (ordered trees) of elements of type T.</summary>
    public interface IForest<T>
    {
        /// <summary>Raised when top nodes or children change (null arguments: anything may have changed).</summary>
        event VoidFunctor<IForest<T>, ForestChangedEventArgs<T>> Changed;

        IEnumerable<T> TopNodes { get; }

        IEnumerable<T> Children(T t);

        IEnumerable<IEnumerable<T>> Children(IEnumerable<T> eN);

        bool IsLeaf(T t);

        IEnumerable<bool> IsLeaf(IEnumerable<T> eN);
    }
}
