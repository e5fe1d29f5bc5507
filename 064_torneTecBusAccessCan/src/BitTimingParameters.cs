/*
 * Five bit-timing fields, each an unsigned 32-bit value, with sequential layout so they marshal in
 * the declared order.
 */
using System.Runtime.InteropServices;

namespace torneTec.BusAccess.Can
{
	[StructLayout(LayoutKind.Sequential)]
	public struct BitTimingParameters
	{
		public uint SJW;
		public uint BRP;
		public uint SAM;
		public uint TSEG1;
		public uint TSEG2;
	}
}
