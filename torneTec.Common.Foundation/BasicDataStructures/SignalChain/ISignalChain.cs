using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.SignalChain
{
    /// <summary>
    /// Blocks in columns, each block with a forest of left and one of right pins, pins joined by
    /// connections.
    /// </summary>
    public interface ISignalChain<T>
    {
        /// <summary>Raised on a change; null arguments: anything may have changed.</summary>
        event VoidFunctor<ISignalChain<T>, SignalChainChangedEventArgs<T>> Changed;

        int NumberOfColumns { get; }

        IEnumerable<T> BlocksOfColumn(int c);

        IForest<T> LeftPinsOfBlock(T b);

        IForest<T> RightPinsOfBlock(T b);

        IEnumerable<T> ConnectionsOfPin(T p);

        IEnumerable<T> PinsOfConnection(T cnct);

        IFunction<T, IPinDirection> PinDirectionFunction { get; }
    }
}
