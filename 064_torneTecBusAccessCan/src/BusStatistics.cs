/*
 * Frame counters for error, standard, extended and FD traffic in sequential layout, plus a flag
 * enum whose bits follow the same order as the counters.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.BusAccess.Can
{
	[StructLayout(LayoutKind.Sequential)]
	public struct BusStatistics
	{
		/// <summary>
		/// Raw 32-bit value, not typed as BusStatisticsFlag.
		/// </summary>
		public uint Flags;

		public uint ErrorFrames;

		public uint RxStdFrames;

		public uint TxStdFrames;

		public uint RxExtFrames;

		public uint TxExtFrames;

		public uint RxStdFDFrames;

		public uint TxStdFDFrames;

		public uint RxExtFDFrames;

		public uint TxExtFDFrames;
	}

	/// <summary>
	/// None is zero, so HasFlag(None) is always true; bits combine by OR, e.g. RxStdFrames |
	/// TxStdFrames = 0x0006.
	/// </summary>
	[Flags]
	public enum BusStatisticsFlag
	{
		ErrorFrames = 0x0001,
		RxStdFrames = 0x0002,
		TxStdFrames = 0x0004,
		RxExtFrames = 0x0008,
		TxExtFrames = 0x0010,
		RxStdFdFrames = 0x0020,
		TxStdFdFrames = 0x0040,
		RxExtFdFrames = 0x0080,
		TxExtFdFrames = 0x0100,
		None = 0x0000
	}
}
