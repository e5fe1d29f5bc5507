/*
 * Receive flags in three bit groups: acknowledge at bit 0, FD at bits 8–9, overrun and error state
 * at bits 16–18.
 */
using System;

namespace torneTec.BusAccess.Can
{
	[Flags]
	public enum RxMessageFlag
	{
		TxAcknowledge = 0x000000001,
		Fd = 0x00000100,
		FdBaudrateSwitch = 0x00000200,
		RxBufferOverrun = 0x00010000,
		HwRxBufferOverrun = 0x00020000,
		FdErrorStateIndicator = 0x00040000,
		None = 0x00000000
	}
}
