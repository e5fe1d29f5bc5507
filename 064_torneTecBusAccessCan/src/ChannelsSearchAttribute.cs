using System.Runtime.InteropServices;

namespace torneTec.BusAccess.Can
{
    /// <summary>
    /// Additional search attribute for channel discovery, e.g. the IPv4 address of an Ethernet
    /// interface.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ChannelsSearchAttribute
    {
        public ChannelsSearchAttributeType Type;

        /// <summary>
        /// Value of the attribute; for IpV4Address the address in network byte order.
        /// </summary>
        public uint Value;
    }
}
