using System;
using System.Runtime.InteropServices;
using SharpDX;

namespace torneTec.BusAccess.Ethernet
{
	/// <summary>
	/// The marshalling helpers of the Ethernet bus access API methods and the wrappers of the native methods that need no helper.
	/// </summary>
	public static partial class Functions
	{
		/// <summary>
		/// Returns the number of supported access providers.
		/// </summary>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static unsafe ErrorCode GetAccessProvidersCount(out uint accessProvidersCount /* OUT */)
		{
			uint count = 0;
			ErrorCode retVal = (ErrorCode)DSETH_GetAccessProvidersCount_(&count);
			accessProvidersCount = count;
			return retVal;
		}

		private static unsafe ErrorCode _GetAccessProviders(ref uint accessProvidersCount /* IN-OUT */, AccessProviderInfo[] accessProvidersArray /* OUT */)
		{
			AccessProviderInfo.__Native[] natives = new AccessProviderInfo.__Native[accessProvidersArray.Length];
			uint count = accessProvidersCount;
			ErrorCode retVal;

			fixed (AccessProviderInfo.__Native* pnatives = natives)
				retVal = (ErrorCode)DSETH_GetAccessProviders_(&count, pnatives);

			accessProvidersCount = count;
			for (int i = 0; i < count && i < accessProvidersArray.Length; i++)
				accessProvidersArray[i].__MarshalFrom(ref natives[i]);
			return retVal;
		}

		// The search attributes go to unmanaged memory as one native array; none gives a null pointer.
		private static unsafe IntPtr MarshalSearchAttributes(InterfacesSearchAttribute[] additionalSearchAttributesArray)
		{
			if (additionalSearchAttributesArray == null || additionalSearchAttributesArray.Length == 0)
				return IntPtr.Zero;

			IntPtr pattributes = Marshal.AllocHGlobal(sizeof(InterfacesSearchAttribute.__Native) * additionalSearchAttributesArray.Length);
			InterfacesSearchAttribute.__Native* natives = (InterfacesSearchAttribute.__Native*)pattributes;
			for (int i = 0; i < additionalSearchAttributesArray.Length; i++)
			{
				natives[i] = default(InterfacesSearchAttribute.__Native);
				additionalSearchAttributesArray[i].__MarshalTo(ref natives[i]);
			}
			return pattributes;
		}

		private static unsafe ErrorCode _GetAvailableInterfacesCount(out uint interfacesCount /* OUT */, uint additionalSearchAttributesCount /* IN */, InterfacesSearchAttribute[] additionalSearchAttributesArray /* IN */)
		{
			uint count = 0;
			IntPtr pattributes = MarshalSearchAttributes(additionalSearchAttributesArray);

			ErrorCode retVal = (ErrorCode)DSETH_GetAvailableInterfacesCount_(&count, additionalSearchAttributesCount, (void*)pattributes);

			Marshal.FreeHGlobal(pattributes);
			interfacesCount = count;
			return retVal;
		}

		private static unsafe ErrorCode _GetAvailableInterfaces(ref uint interfacesCount /* IN-OUT */, InterfaceInfo[] interfacesArray /* OUT */, uint additionalSearchAttributesCount /* IN */, InterfacesSearchAttribute[] additionalSearchAttributesArray /* IN */)
		{
			InterfaceInfo.__Native[] natives = new InterfaceInfo.__Native[interfacesArray.Length];
			IntPtr pattributes = MarshalSearchAttributes(additionalSearchAttributesArray);
			uint count = interfacesCount;
			ErrorCode retVal;

			fixed (InterfaceInfo.__Native* pnatives = natives)
				retVal = (ErrorCode)DSETH_GetAvailableInterfaces_(&count, pnatives, additionalSearchAttributesCount, (void*)pattributes);

			Marshal.FreeHGlobal(pattributes);
			interfacesCount = count;
			for (int i = 0; i < count && i < interfacesArray.Length; i++)
				interfacesArray[i].__MarshalFrom(ref natives[i]);
			return retVal;
		}

		private static unsafe ErrorCode _IsInterfaceAvailable(string vendorName /* IN */, string interfaceName /* IN */, string interfaceSerialNumber /* IN */, string channelIdentifier /* IN */, out bool channelIsAvailable /* OUT */, uint additionalSearchAttributesCount /* IN */, InterfacesSearchAttribute[] additionalSearchAttributesArray /* IN */)
		{
			IntPtr pvendorName = Utilities.StringToHGlobalAnsi(vendorName);
			IntPtr pinterfaceName = Utilities.StringToHGlobalAnsi(interfaceName);
			IntPtr pinterfaceSerialNumber = Utilities.StringToHGlobalAnsi(interfaceSerialNumber);
			IntPtr pchannelIdentifier = Utilities.StringToHGlobalAnsi(channelIdentifier);
			IntPtr pattributes = MarshalSearchAttributes(additionalSearchAttributesArray);
			byte isAvailable = 0;

			ErrorCode retVal = (ErrorCode)DSETH_IsInterfaceAvailable_((void*)pvendorName, (void*)pinterfaceName, (void*)pinterfaceSerialNumber, (void*)pchannelIdentifier, &isAvailable, additionalSearchAttributesCount, (void*)pattributes);

			Marshal.FreeHGlobal(pvendorName);
			Marshal.FreeHGlobal(pinterfaceName);
			Marshal.FreeHGlobal(pinterfaceSerialNumber);
			Marshal.FreeHGlobal(pchannelIdentifier);
			Marshal.FreeHGlobal(pattributes);
			channelIsAvailable = isAvailable != 0;
			return retVal;
		}

		/// <summary>
		/// Returns the number of frame types the interface interfaceHandle is capable to transmit/receive.
		/// </summary>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static unsafe ErrorCode GetSupportedFrameTypesCount(int interfaceHandle /* IN */, out uint supportedFrameTypesCount /* OUT */)
		{
			uint count = 0;
			ErrorCode retVal = (ErrorCode)DSETH_GetSupportedFrameTypesCount_(interfaceHandle, &count);
			supportedFrameTypesCount = count;
			return retVal;
		}

		private static unsafe ErrorCode _GetSupportedFrameTypes(int interfaceHandle /* IN */, ref uint supportedFrameTypesCount /* IN-OUT */, FrameType[] supportedFrameTypesArray /* OUT */)
		{
			uint count = supportedFrameTypesCount;
			ErrorCode retVal;

			fixed (FrameType* ptypes = supportedFrameTypesArray)
				retVal = (ErrorCode)DSETH_GetSupportedFrameTypes_(interfaceHandle, ptypes, &count);

			supportedFrameTypesCount = count;
			return retVal;
		}

		private static unsafe ErrorCode _ReadFrames(int interfaceHandle /* IN */, uint receiveBufferSize /* IN */, byte[] receiveBuffer /* IN */, ref uint framesCount /* IN-OUT */)
		{
			uint count = framesCount;
			ErrorCode retVal;

			fixed (byte* pbuffer = receiveBuffer)
				retVal = (ErrorCode)DSETH_ReadFrames_(interfaceHandle, receiveBufferSize, pbuffer, &count);

			framesCount = count;
			return retVal;
		}

		private static unsafe ErrorCode _TransmitFrames(int interfaceHandle /* IN */, uint transmitBufferSize /* IN */, byte[] transmitBuffer /* IN */, out uint sentFramesCount /* OUT */)
		{
			uint count = 0;
			ErrorCode retVal;

			fixed (byte* pbuffer = transmitBuffer)
				retVal = (ErrorCode)DSETH_TransmitFrames_(interfaceHandle, transmitBufferSize, pbuffer, &count);

			sentFramesCount = count;
			return retVal;
		}

		private static unsafe ErrorCode _GetLastAccessProviderSpecificError(int interfaceHandle /* IN */, out int accessProviderErrorCode /* OUT */, ref string accessProviderErrorText /* OUT */)
		{
			IntPtr perrorText = Utilities.StringToHGlobalAnsi(accessProviderErrorText);
			int errorCode = 0;

			ErrorCode retVal = (ErrorCode)DSETH_GetLastAccessProviderSpecificError_(interfaceHandle, &errorCode, (void*)perrorText);

			accessProviderErrorCode = errorCode;
			accessProviderErrorText = Utilities.PtrToStringAnsi(perrorText, Constants.MaxTextLength);
			Marshal.FreeHGlobal(perrorText);
			return retVal;
		}

		/// <summary>
		/// Registers to the library for the interface matching the provided attributes; empty strings match any value.
		/// </summary>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static unsafe ErrorCode RegisterInterface(string accessProviderName /* IN */, string interfaceName /* IN */, string interfaceSerialNumber /* IN */, string interfaceIdentifier /* IN */, out int interfaceHandle /* OUT */)
		{
			IntPtr paccessProviderName = Utilities.StringToHGlobalAnsi(accessProviderName);
			IntPtr pinterfaceName = Utilities.StringToHGlobalAnsi(interfaceName);
			IntPtr pinterfaceSerialNumber = Utilities.StringToHGlobalAnsi(interfaceSerialNumber);
			IntPtr pinterfaceIdentifier = Utilities.StringToHGlobalAnsi(interfaceIdentifier);
			int handle = Constants.InvalidInterfaceHandle;

			ErrorCode retVal = (ErrorCode)DSETH_RegisterInterface_((void*)paccessProviderName, (void*)pinterfaceName, (void*)pinterfaceSerialNumber, (void*)pinterfaceIdentifier, &handle);

			Marshal.FreeHGlobal(paccessProviderName);
			Marshal.FreeHGlobal(pinterfaceName);
			Marshal.FreeHGlobal(pinterfaceSerialNumber);
			Marshal.FreeHGlobal(pinterfaceIdentifier);
			interfaceHandle = handle;
			return retVal;
		}

		/// <summary>
		/// Indicates whether the interface interfaceHandle is accessible at the moment.
		/// </summary>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static unsafe ErrorCode IsInterfaceAccessible(int interfaceHandle /* IN */, out bool interfaceIsAccessible /* OUT */)
		{
			byte isAccessible = 0;
			ErrorCode retVal = (ErrorCode)DSETH_IsInterfaceAccessible_(interfaceHandle, &isAccessible);
			interfaceIsAccessible = isAccessible != 0;
			return retVal;
		}

		/// <summary>
		/// Gets the channel type flags of the interface interfaceHandle.
		/// </summary>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static unsafe ErrorCode GetInterfaceCapabilities(int interfaceHandle /* IN */, out ushort capabilities /* OUT */)
		{
			ushort flags = 0;
			ErrorCode retVal = (ErrorCode)DSETH_GetInterfaceCapabilities_(interfaceHandle, &flags);
			capabilities = flags;
			return retVal;
		}

		/// <summary>
		/// Gets the MAC address of the interface interfaceHandle.
		/// </summary>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static unsafe ErrorCode GetInterfaceMacAddress(int interfaceHandle /* IN */, out byte[] macAddress /* OUT */)
		{
			macAddress = new byte[Constants.MaxMacAddressLength];
			fixed (byte* pmacAddress = macAddress)
				return (ErrorCode)DSETH_GetInterfaceMacAddress_(interfaceHandle, pmacAddress);
		}

		/// <summary>
		/// Gets the transmit and receive queue size in bytes of the interface interfaceHandle.
		/// </summary>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static unsafe ErrorCode GetInterfaceBufferSize(int interfaceHandle /* IN */, out uint bufferSize /* OUT */)
		{
			uint size = 0;
			ErrorCode retVal = (ErrorCode)DSETH_GetInterfaceBufferSize_(interfaceHandle, &size);
			bufferSize = size;
			return retVal;
		}

		/// <summary>
		/// Retrieves a high resolution timestamp, see <see cref="torneTec.BusAccess.Ethernet.Functions.GetTimeResolution"/>.
		/// </summary>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static unsafe ErrorCode GetTime(int interfaceHandle /* IN */, out long counter /* OUT */, out int lowerBoundary /* OUT */)
		{
			long time = 0;
			int boundary = 0;
			ErrorCode retVal = (ErrorCode)DSETH_GetTime_(interfaceHandle, &time, &boundary);
			counter = time;
			lowerBoundary = boundary;
			return retVal;
		}

		/// <summary>
		/// Determines the timing resolution of the timestamps: nominator counted ticks per denominator seconds.
		/// </summary>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static unsafe ErrorCode GetTimeResolution(int interfaceHandle /* IN */, out int nominator /* OUT */, out int denominator /* OUT */)
		{
			int ticks = 0, seconds = 0;
			ErrorCode retVal = (ErrorCode)DSETH_GetTimeResolution_(interfaceHandle, &ticks, &seconds);
			nominator = ticks;
			denominator = seconds;
			return retVal;
		}
	}
}
