/*
 * Contract for mapping channel requests onto hardware channels. It exposes the requirements source
 * and every channel, and answers queries on free, available and mapped channels in both
 * directions. It also checks compatibility, edits the mapping by assigning and releasing channels,
 * and raises MappingChanged.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.FunctionDefinition;

namespace torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement
{
    public interface IHwResourceManagement
    {
        IHwRequirements Requirements { get; }

        ICollection<ITreeItem> AllChannels { get; }

        ICollection<IChannel> GetConnectedChannels(IEnumerable<IPin> pins);

        ICollection<ITreeItem> GetAvailableChannels(IChannelRequest demand);
        ICollection<ITreeItem> GetFreeChannels();
        /// <summary>
        /// Returns an HwMappingState, whose value 0 is NotAssigned, so an uninitialised state reads
        /// as unassigned.
        /// </summary>
        HwMappingState GetMappingState(IChannelRequest demand);
        ITreeItem GetMappedChannel(IChannelRequest demand);
        IChannelRequest GetMappedRequest(ITreeItem channel);

        IHwCompatibility CheckCompatibility(ITreeItem channel, IChannelRequest demand);
        IHwCompatibility CheckForAutomaticAssignment(IBlock functionBlock, ITreeItem hwTopologyItem);

        /// <summary>
        /// These three queries work at the wiring level: the connector pins of a port, the signal
        /// ports of a pin, and the pins bridged to a pin.
        /// </summary>
        ICollection<IPin> GetMappedConnectorPins(IPort port);
        ICollection<IPort> GetMappedSignalPorts(IPin connectorPin);
        ICollection<IPin> GetBridgedPins(IPin connectorPin);

        void ClearMapping();
        void AssignChannel(ITreeItem channel, IChannelRequest demand);
        /// <summary>
        /// The release overloads take either side of a mapping, a channel or the request using it,
        /// one at a time or as a sequence.
        /// </summary>
        void ReleaseChannel(ITreeItem channel);
        void ReleaseChannel(IChannelRequest user);
        void ReleaseChannels(IEnumerable<ITreeItem> channels);
        void ReleaseChannels(IEnumerable<IChannelRequest> users);

        bool AssignToFirstAvailable(IChannelRequest demand);
        /// <summary>
        /// Unlike AssignToFirstAvailable, this takes many demands at once and limits the search to
        /// channelSelection; allowPartialMapping is passed with them, and the bool carries the
        /// outcome.
        /// </summary>
        bool AssignAutomatically(IEnumerable<IChannelRequest> demand, IEnumerable<ITreeItem> channelSelection,
                                 bool allowPartialMapping);

        event EventHandler<HwMappingEventArgs> MappingChanged;
    }
}
