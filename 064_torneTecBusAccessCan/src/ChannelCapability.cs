/*
 * Each capability is a distinct bit, so values can be combined by OR.
 */
namespace torneTec.BusAccess.Can
{
	public enum ChannelCapability
	{
		Fd = 0x0001,
		FdNonIso = 0x0008,
		FixedControllerConfiguration = 0x0002,
		BusLoadInfo = 0x0004,
		BusStatistics = 0x0010
	}
}
