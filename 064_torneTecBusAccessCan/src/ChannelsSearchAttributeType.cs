/*
 * Attribute kinds for a channel search; only IPv4 address is defined.
 */
namespace torneTec.BusAccess.Can
{
	public enum ChannelsSearchAttributeType
	{
		IpV4Address = 0x0001
	}
}
