using torneTec.Common.Foundation.BasicDataStructures.Forest;
using torneTec.HostCoreServer.SystemConfiguration;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.ConfigurationDesk.HCSAccess.Forest
{
    /// <summary>
    /// Builds the tree to children relationship between Channels and Pins.
    /// </summary>
    public class ChannelsPinsForest<T> : ForestBase<T>
    {
        /// <summary>
        /// Direction between channels and pins. True for channel to pin direction.
        /// </summary>
        private bool m_ChannelToPinDirection;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="channelToPinDirection">Sets the direction between channels and pins . True for channel to pin direction..</param>
        public ChannelsPinsForest(bool channelToPinDirection) : base()
        {
            m_ChannelToPinDirection = channelToPinDirection;
        }

        /// <summary>
        /// Retrieves children for the node.
        /// </summary>
        /// <param name="t">Node in the forest.</param>
        /// <returns>Children of the tree item.</returns>
        public override IEnumerable<T> Children(T t)
        {
            // With the direction flag false every node is a leaf, so the forest never yields pins
            // for any channel.
            if (m_ChannelToPinDirection)
            {
                IChannel node = t as IChannel;
                if (node != null)
                {
                    // The pins are wrapped as they are, without ToStringWrapper, so they keep
                    // their identity as nodes of T.
                    return Common.Foundation.BasicDataStructures.Enumerable.WrapTypelessEnumerable<T>.Create(node.Pins);
                }
            }
            // Non-channel nodes, and every node when the direction is pin to channel, get an empty
            // sequence rather than null.
            return new Common.Foundation.BasicDataStructures.Enumerable.EmptyEnumerable<T>();
        }
    }
}
