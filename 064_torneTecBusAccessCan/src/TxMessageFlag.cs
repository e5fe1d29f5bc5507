/*
 * Transmit flags combine by OR, e.g. Fd | FdBaudrateSwitch = 0x0003.
 */
using System;

namespace torneTec.BusAccess.Can
{
	[Flags]
	public enum TxMessageFlag
	{
		Fd = 0x00000001,
		FdBaudrateSwitch = 0x00000002,
		ReplayBlock = 0x00000010,
		None = 0x00000000
	}
}
