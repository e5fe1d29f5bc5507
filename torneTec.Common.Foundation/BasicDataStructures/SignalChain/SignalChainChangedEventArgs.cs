using System;

namespace torneTec.Common.Foundation.BasicDataStructures.SignalChain
{
    /// <summary>Tells which parts of a signal chain changed.</summary>
    public abstract class SignalChainChangedEventArgs<T> : EventArgs
    {
        public abstract bool BlocksOfColumnChanged(int c);

        public abstract bool PinsOfBlockChanged(T b);

        public abstract bool ChildrenOfPinChanged(T p);
    }
}
