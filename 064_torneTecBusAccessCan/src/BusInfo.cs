/*
 * Bus state snapshot; sequential layout keeps the marshalled field order as declared.
 */
using System.Runtime.InteropServices;

namespace torneTec.BusAccess.Can
{
	[StructLayout(LayoutKind.Sequential)]
	public struct BusInfo
	{
		public BusStatus BusStatus;

		public ushort RxErrorCounter;

		public ushort TxErrorCounter;

		public byte BusLoad;
	}
}
