/*
 * Result codes numbered 0 to 18, with NoError as zero, the enum's default.
 */
namespace torneTec.BusAccess.Can
{
	public enum ErrorCode
	{
		NoError = 0,

		InvalidPointer = 1,

		OutOfMemory = 2,

		FunctionNotSupported = 3,

		InvalidParameter = 4,

		CanFdNotSupported = 5,

		LoadVendorApi = 6,

		MapVendorApiFunctions = 7,

		VendorApiNotSupported = 8,

		VendorApiNotLoaded = 9,

		ChannelNotFound = 10,

		InvalidChannelHandle = 11,

		ChannelNotInitialized = 12,

		ChannelActivated = 13,

		ChannelNotActivated = 14,

		NoAccessPermission = 15,

		GetVendorInformation = 16,

		GetAvailableChannels = 17,

		RegisterChannel = 18,

		/// <summary>
		/// Lies outside the 0 to 18 range used by every other code.
		/// </summary>
		VendorSpecific = -1
	}
}
