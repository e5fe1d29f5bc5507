/*
 * Message kinds numbered 1 to 5; no member is zero, so default(MessageType) has no name.
 */
namespace torneTec.BusAccess.Can
{
	public enum MessageType
	{
		Data = 0x0001,
		Remote = 0x0002,
		Error = 0x0003,
		BusInfo = 0x0004,
		BusStatistics = 0x0005
	}
}
