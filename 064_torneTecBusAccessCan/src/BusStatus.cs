/*
 * Bus states numbered 0 to 4 implicitly; Unknown is the default value zero.
 */
namespace torneTec.BusAccess.Can
{
	public enum BusStatus
	{
		Unknown,
		Active,
		Passive,
		Warning,
		BusOff
	}
}
