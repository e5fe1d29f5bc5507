/*
 * Std and Xtd are single bits; StdXtd is both: 0x0001 | 0x0002 = 0x0003.
 */
namespace torneTec.BusAccess.Can
{
	public enum IdentifierType
	{
		Std = 0x0001,
		Xtd = 0x0002,
		StdXtd = 0x0003
	}
}
