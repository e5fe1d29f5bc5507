/*
 * Answers which columns, blocks and pins of a signal chain changed by looking them up in three
 * tables the raiser sets. Each table starts empty, and whether connections changed is fixed when
 * the arguments are created.
 */
using torneTec.Common.Foundation.BasicDataStructures.Containers;

namespace torneTec.Common.Foundation.BasicDataStructures.SignalChain
{
    /// <summary>Signal chain change arguments from tables of the columns, blocks and pins that changed.</summary>
    public class SimpleSignalChainChangedEventArgs<T> : SignalChainChangedEventArgs<T>
    {
        private ExtendedDictionaryBiDir<int, bool> m_BlocksOfColumnChanged = new ExtendedDictionaryBiDir<int, bool>();
        private ExtendedDictionaryBiDir<T, bool> m_PinsOfBlocksChanged = new ExtendedDictionaryBiDir<T, bool>();
        private ExtendedDictionaryBiDir<T, bool> m_ChildrenOfPinsChanged = new ExtendedDictionaryBiDir<T, bool>();

        public SimpleSignalChainChangedEventArgs(bool connectionsChanged)
        {
            ConnectionsChanged = connectionsChanged;
        }

        /// <summary>
        /// The setter is private, so only the constructor decides this flag.
        /// </summary>
        public bool ConnectionsChanged { get; private set; }

        public void SetBlocksOfColumnChanged(ExtendedDictionaryBiDir<int, bool> changed)
        {
            m_BlocksOfColumnChanged = changed;
        }

        public void SetPinsOfBlocksChanged(ExtendedDictionaryBiDir<T, bool> changed)
        {
            m_PinsOfBlocksChanged = changed;
        }

        public void SetChildrenOfPinsChanged(ExtendedDictionaryBiDir<T, bool> changed)
        {
            m_ChildrenOfPinsChanged = changed;
        }

        public override bool BlocksOfColumnChanged(int c)
        {
            // Column indexes are ints, so this lookup needs no null test, unlike the two pin
            // lookups below.
            return m_BlocksOfColumnChanged[c];
        }

        public override bool PinsOfBlockChanged(T b)
        {
            // A null block is reported as unchanged without a table lookup.
            return b != null && m_PinsOfBlocksChanged[b];
        }

        public override bool ChildrenOfPinChanged(T p)
        {
            // A null pin is likewise reported as unchanged.
            return p != null && m_ChildrenOfPinsChanged[p];
        }
    }
}
