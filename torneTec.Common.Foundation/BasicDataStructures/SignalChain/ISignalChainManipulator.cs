using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.SignalChain
{
    /// <summary>Sets the pin forests a signal chain takes the pins of its blocks from.</summary>
    public interface ISignalChainManipulator<T>
    {
        bool ShowAllLinks { get; set; }

        IForest<T> LeftPinForest { get; set; }

        IForest<T> RightPinForest { get; set; }

        /// <summary>Sets both forests with one change notification.</summary>
        void SetLeftRightPinForests(IForest<T> left, IForest<T> right);
    }
}
