/*
 * Preset code and mask values; each code preset equals its mask partner, so the paired names share
 * one value.
 */
namespace torneTec.BusAccess.Can
{
	public enum Acceptance
	{
		CodeBlockNone = 0x0000,

		MaskBlockNone = 0x0000,

		CodeBlockAllStd = 0x0FFF,

		MaskBlockAllStd = 0x0FFF,

		CodeBlockAllXtd = -1,

		MaskBlockAllXtd = -1
	}
}
