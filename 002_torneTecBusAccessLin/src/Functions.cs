using System;
using System.Runtime.InteropServices;
using System.Security;

using SharpDX;


namespace torneTec.BusAccess.Lin
{
    /// <summary>
    /// This class contains the prototypes of the exported functions of the DsLinApi.
    /// </summary>
    /// 
    // NOTE!
    // In this class, the DLL import for the DsLinApi is defined. The utilized calling convention is StdCall. This
    // is a requirement, so that the .NET calling convention can be transformed accordingly when calling the DLL.

    public static partial class Functions
	{
        #region DllImport

        /// <summary>
        /// The native side writes into the buffer passed as the second argument, so the caller must
        /// pass unmanaged memory sized for the longest possible result.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_ConvertApiVersionToString", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_ConvertApiVersionToString_(uint arg0, void* arg1);

        /// <summary>
        /// Takes a channel handle, a pointer to the in/out count and a pointer to the BusData
        /// buffer; the native side lowers the count to the number of entries actually written.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_ReadReceiveQueueEx", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_ReadReceiveQueueEx_(int arg0, void* arg1, void* arg2);

        /// <summary>
        /// All four string arguments are caller-allocated ANSI buffers that the native side
        /// overwrites, so each must be large enough for the result.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetChannelInformation", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetChannelInformation_(int arg0, void* arg1, void* arg2, void* arg3, void* arg4);

        /// <summary>
        /// The first pointer is the in/out channel count and the second is the ChannelInfo buffer;
        /// the uint is the length of the search-attribute array passed last.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetAvailableChannels", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetAvailableChannels_(void* arg0, void* arg1, uint arg2, void* arg3);

        /// <summary>
        /// The four strings are inputs, the fifth pointer receives the availability flag, and the
        /// uint gives the number of entries behind the last pointer.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_IsChannelAvailable", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_IsChannelAvailable_(void* arg0, void* arg1, void* arg2, void* arg3, void* arg4, uint arg5, void* arg6);

        /// <summary>
        /// The 64-bit value is a bit set of frame IDs, one bit per ID, which is why the LIN ID
        /// range of 0 to 63 fits in a single ulong.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_SetAcceptance", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int DSLIN_SetAcceptance_(int arg0, ulong arg1, bool arg2);

        /// <summary>
        /// Bool parameters are marshalled with the default four-byte Win32 BOOL representation
        /// unless MarshalAs says otherwise.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_EnableBusStatistics", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int DSLIN_EnableBusStatistics_(int arg0, bool arg1);

        /// <summary>
        /// The pointer receives the number of supported vendors, which GetVendorInformation uses to
        /// size its buffer.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetSupportedVendorsCount", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetSupportedVendorsCount_(void* arg0);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_ScanBaudrate", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_ScanBaudrate_(int arg0, void* arg1);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetBaudrate", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetBaudrate_(int arg0, void* arg1);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetHardwareTime", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetHardwareTime_(int arg0, void* arg1);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetLinMode", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetLinMode_(int arg0, void* arg1);

        /// <summary>
        /// The first pointer receives the vendor error code and the second is a caller-allocated
        /// ANSI text buffer.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetLastVendorSpecificError", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetLastVendorSpecificError_(int arg0, void* arg1, void* arg2);

        /// <summary>
        /// The byte argument is the ETF ID and the pointer receives the associated frame bit set.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetBusStatisticsETFInfo", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetBusStatisticsETFInfo_(int arg0, byte arg1, void* arg2);

        /// <summary>
        /// Reports the entry count for the Ex queue, which can differ from the plain queue level,
        /// so each read variant must use its matching level call.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetReceiveQueueLevelEx", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetReceiveQueueLevelEx_(int arg0, void* arg1);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_CalculateDLCFromLinFrameID", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_CalculateDLCFromLinFrameID_(byte arg0, void* arg1);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_IsChannelAccessible", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_IsChannelAccessible_(int arg0, void* arg1);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_ReadReceiveQueue", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_ReadReceiveQueue_(int arg0, void* arg1, void* arg2);

        /// <summary>
        /// The ulong is a bit set of the frame IDs associated with the given ETF ID.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_SetBusStatisticsETFInfo", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int DSLIN_SetBusStatisticsETFInfo_(int arg0, byte arg1, ulong arg2);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_InitChannel", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_InitChannel_(int arg0, void* arg1, void* arg2, void* arg3);

        /// <summary>
        /// The uint is the length of the search-attribute array passed as the third argument; zero
        /// with a null pointer means default search attributes.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetAvailableChannelsCount", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetAvailableChannelsCount_(void* arg0, uint arg1, void* arg2);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_ActivateChannel", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int DSLIN_ActivateChannel_(int arg0);

        /// <summary>
        /// Arguments are frame ID, data pointer, data length, checksum type, the checksum to check
        /// and a pointer that receives the result.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_CheckLinFrameChecksum", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_CheckLinFrameChecksum_(byte arg0, void* arg1, byte arg2, byte arg3, void* arg4, void* arg5);

        /// <summary>
        /// The third pointer is an output buffer for the bus type text, while the first two are
        /// read-only inputs.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetBusType", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetBusType_(void* arg0, void* arg1, void* arg2);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_UnregisterChannel", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int DSLIN_UnregisterChannel_(int arg0);

        /// <summary>
        /// The checksum type crosses the boundary as an int, so ChecksumType values must match the
        /// native numbering.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_SetRxChecksumType", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int DSLIN_SetRxChecksumType_(int arg0, byte arg1, int arg2);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetChannelCapabilities", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetChannelCapabilities_(int arg0, void* arg1);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetReceiveQueueLevel", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetReceiveQueueLevel_(int arg0, void* arg1);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetVendorInformation", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetVendorInformation_(void* arg0, void* arg1);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_DeactivateChannel", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int DSLIN_DeactivateChannel_(int arg0);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_SetRxDLC", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int DSLIN_SetRxDLC_(int arg0, byte arg1, byte arg2);

        /// <summary>
        /// Arguments are frame ID, data pointer, data length, checksum-type pointer and a pointer
        /// that receives the computed checksum.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_CalculateLinFrameChecksum", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_CalculateLinFrameChecksum_(byte arg0, void* arg1, byte arg2, void* arg3, void* arg4);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_EncodeBusStatistics", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_EncodeBusStatistics_(void* arg0, void* arg1);

        /// <summary>
        /// Registration fills a handle out-parameter that every later channel call takes as its
        /// first int argument.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_RegisterChannel", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_RegisterChannel_(void* arg0, void* arg1, void* arg2, void* arg3, void* arg4);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetRxDLC", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetRxDLC_(int arg0, byte arg1, void* arg2);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetRxChecksumType", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetRxChecksumType_(int arg0, byte arg1, void* arg2);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_FlushReceiveQueue", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int DSLIN_FlushReceiveQueue_(int arg0);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetLinProtocol", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetLinProtocol_(int arg0, void* arg1);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_ResetBusStatisticsETFInfo", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int DSLIN_ResetBusStatisticsETFInfo_(int arg0);

        /// <summary>
        /// The pointer is a caller-allocated ANSI buffer that receives the text for the given code.
        /// </summary>
        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetErrorText", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetErrorText_(int arg0, void* arg1);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_GetHardwareTimeResolution", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_GetHardwareTimeResolution_(int arg0, void* arg1);

        [DllImport("DsLinApi40.dll", EntryPoint = "DSLIN_CalculateLinFrameProtectedID", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int DSLIN_CalculateLinFrameProtectedID_(byte arg0, void* arg1);

        #endregion


        #region Method not equal to the API functions

        /// <summary>
        /// The incoming string only sets the size of the unmanaged buffer; the public wrapper pads
        /// it to MaxNameLength so the native side has room to write.
        /// </summary>
        private unsafe static ErrorCode _ConvertApiVersionToString(UInt32 apiVersion, ref string apiVersionString)
        {
            // The managed string is copied into unmanaged memory because the native side writes
            // through the pointer and cannot write into a managed string.
            IntPtr lpsz_APIVersionString = Utilities.StringToHGlobalAnsi(apiVersionString);

            ErrorCode errCode = (ErrorCode)DSLIN_ConvertApiVersionToString_(apiVersion, (void*)lpsz_APIVersionString);

            // Read the result back before freeing; after FreeHGlobal the pointer must not be
            // dereferenced.
            apiVersionString = Utilities.PtrToStringAnsi(lpsz_APIVersionString, Constants.MaxTextLength);

            // Every StringToHGlobalAnsi allocation must be freed here, or each call leaks
            // unmanaged memory.
            Marshal.FreeHGlobal(lpsz_APIVersionString);

            return errCode;
        }

        /// <summary>
        /// Each ref string is both a size hint for its buffer and the place the result is returned;
        /// the public wrapper pads them to MaxTextLength.
        /// </summary>
        private static unsafe ErrorCode _GetChannelInformation(int channelHandle, ref string vendorName, ref string interfaceName, ref string interfaceSerialNumber, ref string channelIdentifier)
        {
            // One unmanaged buffer per output, each as long as the padded input string.
            IntPtr lpsz_VendorName = Utilities.StringToHGlobalAnsi(vendorName);
            IntPtr lpsz_InterfaceName = Utilities.StringToHGlobalAnsi(interfaceName);
            IntPtr lpsz_InterfaceSerial = Utilities.StringToHGlobalAnsi(interfaceSerialNumber);
            IntPtr lpsz_ChannelIdentifier = Utilities.StringToHGlobalAnsi(channelIdentifier);

            ErrorCode errCode = (ErrorCode)DSLIN_GetChannelInformation_(channelHandle,
                (void*)lpsz_VendorName, (void*)lpsz_InterfaceName, (void*)lpsz_InterfaceSerial, (void*)lpsz_ChannelIdentifier);

            // Each buffer is read back and then freed in turn, so no pointer is used after its
            // memory is released.
            vendorName = Utilities.PtrToStringAnsi(lpsz_VendorName, Constants.MaxTextLength);
            Marshal.FreeHGlobal(lpsz_VendorName);
            interfaceName = Utilities.PtrToStringAnsi(lpsz_InterfaceName, Constants.MaxTextLength);
            Marshal.FreeHGlobal(lpsz_InterfaceName);
            interfaceSerialNumber = Utilities.PtrToStringAnsi(lpsz_InterfaceSerial, Constants.MaxTextLength);
            Marshal.FreeHGlobal(lpsz_InterfaceSerial);
            channelIdentifier = Utilities.PtrToStringAnsi(lpsz_ChannelIdentifier, Constants.MaxTextLength);
            Marshal.FreeHGlobal(lpsz_ChannelIdentifier);

            return errCode;
        }

        #endregion


        #region API functions

        // the content of most functions is written in partial classes


        /// <summary>
        /// Sets whether or not the LIN frame specified by its ID should be accepted.
        /// </summary>
        /// <param name="channelHandle">The channel whose acceptance filter is to be set.</param>
        /// <param name="frameIDs">LIN frame IDs identifying the set of frames for use.</param>
        /// <param name="acceptEvents">Determines whether frames specified by the frameIDs parameter shall be accepted or not.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode SetAcceptance(int channelHandle, UInt64 frameIDs, bool acceptEvents)
        {
            // Returns the native status unchanged; no check of the handle or frame bits is made on
            // the managed side.
            return (ErrorCode)DSLIN_SetAcceptance_(channelHandle, frameIDs, acceptEvents);
        }

        /// <summary>
        /// Enables whether or not Cumulative Bus Statistics should be computed for e.g. a network management module.
        /// </summary>
        /// <param name="channelHandle">The channel for which to enable Cumulative Bus Statistics.</param>
        /// <param name="enable">
        ///     True means: Enable calculation of Cumulative Bus Statistics. 
        ///     False means: Disable calculation of Cumulative Bus Statistics.
        /// </param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode EnableBusStatistics(int channelHandle, bool enable)
        {
            return (ErrorCode)DSLIN_EnableBusStatistics_(channelHandle, enable);
        }

        /// <summary>
        /// Associates one or multiple LIN frame IDs with an Event Triggered Frame (ETF) ID.
        /// </summary>
        /// <param name="channelHandle">The channel for which the ETF information is to be set.</param>
        /// <param name="eTFID">
        ///     The ID of the Event Triggered Frame to which LIN frame IDs are associated to.
        ///     Must be in the range of 0 - 63.
        /// </param>
        /// <param name="associatedFrameIDs">LIN frame IDs identifying the set of frames for use.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode SetBusStatisticsETFInfo(int channelHandle, byte eTFID, UInt64 associatedFrameIDs)
        {
            // The ETF ID is passed through as is; range checks on it are left to the native side.
            return (ErrorCode)DSLIN_SetBusStatisticsETFInfo_(channelHandle, eTFID, associatedFrameIDs);
        }

        /// <summary>
        /// Activates a registered LIN channel.
        /// </summary>
        /// <param name="channelHandle">The LIN channel to be activated.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode ActivateChannel(int channelHandle)
        {
            // Expects a handle from a successful registration; the result is the native status
            // cast to ErrorCode.
            return (ErrorCode)DSLIN_ActivateChannel_(channelHandle);
        }

        /// <summary>
        /// Gets the type of the LIN bus specified by the vendor name and the interface type.
        /// </summary>
        /// <param name="vendorName">The vendor name.</param>
        /// <param name="interfaceName">The name of the LIN interface.</param>
        /// <param name="busType">
        /// The returned type of LIN bus. In combination with the interface type, this parameter specifies the type 
        /// of the LIN bus.
        /// </param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        private unsafe static ErrorCode _GetBusType(string vendorName, string interfaceName, ref string busType)
        {
            // Vendor and interface names are input only, but they still need unmanaged ANSI copies
            // for the native call.
            IntPtr lpsz_VendorName = Utilities.StringToHGlobalAnsi(vendorName);
            IntPtr lpsz_InterfaceName = Utilities.StringToHGlobalAnsi(interfaceName);
            // The busType buffer is as long as the padded string from GetBusType, which is what
            // gives the native side room to write.
            IntPtr lpsz_BusType = Utilities.StringToHGlobalAnsi(busType);

            ErrorCode errCode = (ErrorCode)DSLIN_GetBusType_((void*)lpsz_VendorName, (void*)lpsz_InterfaceName, (void*)lpsz_BusType);

            // The input buffers can be freed right away; only the output buffer still has to be
            // read.
            Marshal.FreeHGlobal(lpsz_VendorName);
            Marshal.FreeHGlobal(lpsz_InterfaceName);

            // Read before free, since the output text lives in the unmanaged buffer.
            busType = Utilities.PtrToStringAnsi(lpsz_BusType, Constants.MaxTextLength);
            Marshal.FreeHGlobal(lpsz_BusType);

            return errCode;
        }

        /// <summary>
        /// Unregisters a LIN channel.
        /// </summary>
        /// <param name="channelHandle">The LIN channel to be unregistered.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode UnregisterChannel(int channelHandle)
        {
            // Uses the same handle convention as ActivateChannel; the native status is returned
            // unchanged.
            return (ErrorCode)DSLIN_UnregisterChannel_(channelHandle);
        }

        /// <summary>
        /// Sets the checksum type for receiving a LIN frame.
        /// All LIN frames which are transmitted by nodes are received by this LIN channel. In addition, this LIN channel
        /// automatically transmits all responses for all unconditional LIN frames.
        /// For all other LIN frames the API user can set the checksum type via this routine.
        /// </summary>
        /// <param name="channelHandle">Handle to the channel which shall receive the LIN frame.</param>
        /// <param name="frameId">The ID of the LIN frame that the checksum type shall be set for.</param>
        /// <param name="checksumType">The checksum type of the LIN frame that shall be received.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode SetRxChecksumType(int channelHandle, byte frameId, ChecksumType checksumType)
        {
            // The enum is cast to int to match the native int parameter, so the enum numbering
            // must not change.
            return (ErrorCode)DSLIN_SetRxChecksumType_(channelHandle, frameId, (int)checksumType);
        }

        /// <summary>
        /// Deactivates an active LIN channel.
        /// </summary>
        /// <param name="channelHandle">A handle to the LIN channel that shall be deactivated.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode DeactivateChannel(int channelHandle)
        {
            // The native status is returned as is.
            return (ErrorCode)DSLIN_DeactivateChannel_(channelHandle);
        }

        /// <summary>
        /// Sets the data length to receive a LIN frame.
        /// All LIN frames which are transmitted by nodes are received by this LIN channel. In addition, this LIN channel
        /// automatically transmits all responses for all unconditional LIN frames.
        /// For all other LIN frames the API user can set the data length via this routine.
        /// </summary>
        /// <param name="channelHandle">Handle of the LIN channel which shall receive the LIN frame.</param>
        /// <param name="frameId">The unprotected ID of the LIN frame that the data length shall be set for.</param>
        /// <param name="dlc">The data length of the LIN frame that shall be received.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode SetRxDLC(int channelHandle, byte frameId, byte dlc)
        {
            // The DLC goes through unchanged, so the special values in SpecialDLC also reach the
            // native side this way.
            return (ErrorCode)DSLIN_SetRxDLC_(channelHandle, frameId, dlc);
        }

        /// <summary>
        /// Clears the receive queue.
        /// </summary>
        /// <param name="channelHandle">Handle of the LIN channel whose receive queue shall be flushed.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode FlushReceiveQueue(int channelHandle)
        {
            // Drops pending frames on the native side; the wrapper holds no queue of its own.
            return (ErrorCode)DSLIN_FlushReceiveQueue_(channelHandle);
        }

        /// <summary>
        /// Resets the values for the statistics of all registered Event Triggered Frames (ETFs).
        /// </summary>
        /// <param name="channelHandle">Handle of the LIN channel for which ETF statistics shall be reset.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode ResetBusStatisticsETFInfo(int channelHandle)
        {
            // The native status is returned unchanged.
            return (ErrorCode)DSLIN_ResetBusStatisticsETFInfo_(channelHandle);
        }

        /// <summary>
        /// Gets the text for the specified error code.
        /// </summary>
        /// <param name="errorCode">Error code that can be returned by a method of the LIN API.</param>
        /// <param name="errorText">The returned buffer that shall be filled with the error code's text.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        private unsafe static ErrorCode _GetErrorText(ErrorCode errorCode, ref string errorText)
        {
            // The buffer is sized by the padded errorText from GetErrorText, which is
            // MaxTextLength spaces.
            IntPtr lpsz_ErrorText = Utilities.StringToHGlobalAnsi(errorText);

            ErrorCode errCode = (ErrorCode)DSLIN_GetErrorText_((int)errorCode, (void*)lpsz_ErrorText);

            // Read back before freeing, as in the other string helpers.
            errorText = Utilities.PtrToStringAnsi(lpsz_ErrorText, Constants.MaxTextLength);
            Marshal.FreeHGlobal(lpsz_ErrorText);

            return errCode;
        }

        /// <summary>
        /// Gets the type of the LIN bus specified by the vendor name and the interface type.
        /// </summary>
        /// <param name="vendorName">Vendor name.</param>
        /// <param name="interfaceType">The name of the LIN interface.</param>
        /// <param name="busType">
        /// The returned type of LIN bus. In combination with the interface type, this parameter specifies the type of the LIN bus.
        /// </param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode GetBusType(string vendorName, string interfaceType, out string busType)
        {
            // sich selbst aufzufüllen mit der maximalen Länge.
            busType = new String(' ', Constants.MaxNameLength);

            // The padded string serves only as the output buffer size; its spaces are overwritten
            // by the native result.
            return _GetBusType(vendorName, interfaceType, ref busType);
        }

        /// <summary>
        /// Gets a vendors information array with all supported vendors inside.
        /// </summary>
        /// <param name="vendorsArray">An array of type VendorInfo which is filled with all supported vendors.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode GetVendorInformation(out VendorInfo[] vendorsArray)
        {
            // The out array starts empty so callers get a non-null array even when counting fails
            // or finds no vendors.
            UInt32 vendorsCount = 0;
            vendorsArray = new VendorInfo[0];

            ErrorCode errCode = GetSupportedVendorsCount(out vendorsCount);

            // With a count of zero the native fill call is skipped, since a zero-length buffer
            // would get nothing.
            if ((errCode == ErrorCode.NoError) && (0 < vendorsCount))
            {
                VendorInfo[] tmpArray = new VendorInfo[vendorsCount];

                // The native call may lower vendorsCount, so the buffer is sized by the first
                // count and the result by the updated one.
                errCode = _GetVendorInformation(ref vendorsCount, tmpArray);

                if ((errCode == ErrorCode.NoError) && (0 < vendorsCount))
                {
                    // Copy only the filled entries; for example 5 slots with 3 filled gives a
                    // 3-element array.
                    vendorsArray = new VendorInfo[vendorsCount];

                    Array.Copy(tmpArray, vendorsArray, vendorsCount);
                }
            }

            return errCode;
        }

        /// <summary>
        /// Gets the available channels count.
        /// </summary>
        /// <param name="channelsCount">The number of available channels.</param>
        /// <param name="additionalSearchAttributesArray">
        ///     An Array of structure with the additional Search Attributes, either Vendor-Unique or standard ones, to be defined. 
        ///     If not set no additional search attributes are defined and the standard search attributes will be used by the API.
        /// </param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode GetAvailableChannelsCount(out UInt32 channelsCount, ChannelsSearchAttribute[] additionalSearchAttributesArray = null)
        {
            // A null attribute array is passed on as length 0, meaning the default search
            // attributes.
            UInt32 bufferSize = (UInt32)(additionalSearchAttributesArray != null ? additionalSearchAttributesArray.Length : 0);

            return _GetAvailableChannelsCount(out channelsCount, bufferSize, additionalSearchAttributesArray);
        }

        /// <summary>
        /// Gets an array of all available channels with its corresponding configuration parameters.
        /// </summary>
        /// <param name="channelsArray">
        /// An array of structures of type 'ChannelInfo', which effectively is filled by the API with found channels that 
        /// are available and the matching search attribute.
        /// </param>
        /// <param name="additionalSearchAttributesArray">
        ///     An Array of structure with the additional Search Attributes, either Vendor-Unique or standard ones, to be defined. 
        ///     If not set no additional search attributes are defined and the standard search attributes will be used by the API.
        /// </param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode GetAvailableChannels(out ChannelInfo[] channelsArray, ChannelsSearchAttribute[] additionalSearchAttributesArray = null)
        {
            UInt32 channelsCount = 0;
            // Empty default keeps the out array non-null on failure or when no channels are found.
            channelsArray = new ChannelInfo[0];


            ErrorCode errCode = GetAvailableChannelsCount(out channelsCount, additionalSearchAttributesArray);

            if ((ErrorCode.NoError == errCode) && (0 < channelsCount))
            {
                ChannelInfo[] tmpArray = new ChannelInfo[channelsCount];

                // Recomputed here because the native fill call needs the attribute count again
                // alongside the array.
                UInt32 bufferSize = (UInt32)(additionalSearchAttributesArray != null ? additionalSearchAttributesArray.Length : 0);

                // channelsCount goes in as the buffer capacity and comes back as the number
                // actually filled.
                errCode = _GetAvailableChannels(ref channelsCount, tmpArray, bufferSize, additionalSearchAttributesArray);

                if ((ErrorCode.NoError == errCode) && (0 < channelsCount))
                {
                    // Trim to the filled count; channels that vanish between the count and the
                    // fill calls lower the count.
                    channelsArray = new ChannelInfo[channelsCount];

                    Array.Copy(tmpArray, channelsArray, channelsCount);
                }
            }

            return errCode;
        }

        /// <summary>
        /// Checks if a certain channel is available in the system.
        /// </summary>
        /// <param name="vendorName">Name of the vendor.</param>
        /// <param name="interfaceName">Name of the interface.</param>
        /// <param name="interfaceSerialNumber">
        ///     String that contains the serial number of the LIN-Hardware interface. 
        ///     If an empty string is set all devices which fit to the given vendor name and interface name will be taken into account. 
        /// </param>
        /// <param name="channelIdentifier">
        ///     String that contains the channel number to which the LIN application should be attached. 
        ///     If an empty string is set the first free available channel of a device will be taken. 
        /// </param>
        /// <param name="channelIsAvailable">If true, the channel is available, otherwise not.</param>
        /// <param name="additionalSearchAttributesArray">
        ///     An Array of structure with the additional Search Attributes, either Vendor-Unique or standard ones, to be defined. 
        ///     If not set no additional search attributes are defined and the standard search attributes will be used by the API.
        /// </param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode IsChannelAvailable(string vendorName, string interfaceName, string interfaceSerialNumber, string channelIdentifier,
            out bool channelIsAvailable, ChannelsSearchAttribute[] additionalSearchAttributesArray = null)
        {
            // A null array becomes a count of 0, which the native side reads as no additional
            // attributes.
            UInt32 searchAttributesCount = (UInt32)(additionalSearchAttributesArray != null ? additionalSearchAttributesArray.Length : 0);

            return _IsChannelAvailable(vendorName, interfaceName,
                interfaceSerialNumber, channelIdentifier, out channelIsAvailable, searchAttributesCount, additionalSearchAttributesArray);
        }

        /// <summary>
        /// Gets the user-defined names of a registered channel, including user name, vendor name, etc.
        /// </summary>
        /// <param name="channelHandle">The registered channel for which to get all channel infos.</param>
        /// <param name="vendorName">The vendor's name.</param>
        /// <param name="interfaceName">The name of the LIN interface.</param>
        /// <param name="interfaceSerialNumber">The serial number of the LIN interface.</param>
        /// <param name="channelIdentifier">The identifier of the LIN channel.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode GetChannelInformation(int channelHandle,
            out string vendorName, out string interfaceName, out string interfaceSerialNumber, out string channelIdentifier)
        {
            // Each output gets MaxTextLength spaces because that length becomes the size of its
            // unmanaged buffer.
            vendorName = new String(' ', Constants.MaxTextLength);
            interfaceName = new String(' ', Constants.MaxTextLength);
            interfaceSerialNumber = new String(' ', Constants.MaxTextLength);
            channelIdentifier = new String(' ', Constants.MaxTextLength);

            return _GetChannelInformation(channelHandle, ref vendorName, ref interfaceName, ref interfaceSerialNumber, ref channelIdentifier);
        }

        /// <summary>
        /// Reads the receive queue.
        /// </summary>
        /// <param name="channelHandle">The channel with a queue that is to read.</param>
        /// <param name="linFramesArray">The received LIN frames.</param>
        /// <param name="linFramesCount">The size of the buffer for receiving the LIN frames.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode ReadReceiveQueue(int channelHandle, out LinFrame[] linFramesArray, UInt32 linFramesCount)
        {
            // A request for zero frames returns NoError with an empty array without calling native
            // code.
            ErrorCode errCode = ErrorCode.NoError;
            linFramesArray = new LinFrame[0];

            if (0 < linFramesCount)
            {
                // The caller's count fixes the buffer capacity; the native side may return fewer
                // frames.
                LinFrame[] tmpArray = new LinFrame[linFramesCount];

                // linFramesCount is updated in place to the number of frames actually read.
                errCode = _ReadReceiveQueue(channelHandle, ref linFramesCount, tmpArray);

                if (errCode == ErrorCode.NoError && 0 < linFramesCount)
                {
                    linFramesArray = new LinFrame[linFramesCount];

                    // Only the filled part is copied; for example a capacity of 10 with 4 frames
                    // read gives 4 elements.
                    Array.Copy(tmpArray, linFramesArray, linFramesCount);
                }
            }

            return errCode;
        }

        /// <summary>
        /// Reads the receive queue.
        /// </summary>
        /// <param name="channelHandle">The channel with a queue that is to read.</param>
        /// <param name="linFramesArray">The received LIN frames.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode ReadReceiveQueue(int channelHandle, out LinFrame[] linFramesArray)
        {
            UInt32 linFramesCount = 0;

            linFramesArray = new LinFrame[0];

            // The current level sets the read size, so frames arriving after this query stay
            // queued for the next call.
            ErrorCode errCode = GetReceiveQueueLevel(channelHandle, out linFramesCount);

            if ((errCode == ErrorCode.NoError) && (0 < linFramesCount))
            {
                // A level of zero or an error skips the read and leaves the empty array in place.
                errCode = ReadReceiveQueue(channelHandle, out linFramesArray, linFramesCount);
            }

            return errCode;
        }

        /// <summary>
        /// Reads the receive queue in Ex mode. The ReadReceiveQueueEx is a extension of the function ReadReceiveQueue.
        /// </summary>
        /// <param name="channelHandle">The channel with a queue that is to read.</param>
        /// <param name="busDataInfosArray">The raw data received.</param>
        /// <param name="busDataInfosCount">The size of the buffer for receiving the LIN frames.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode ReadReceiveQueueEx(int channelHandle, out BusData[] busDataInfosArray, UInt32 busDataInfosCount)
        {
            // A zero capacity returns NoError and an empty array without a native call.
            ErrorCode errCode = ErrorCode.NoError;
            busDataInfosArray = new BusData[0];

            if (0 < busDataInfosCount)
            {
                BusData[] tmpArray = new BusData[busDataInfosCount];

                // busDataInfosCount becomes the number of entries actually written.
                errCode = _ReadReceiveQueueEx(channelHandle, ref busDataInfosCount, tmpArray);

                if (errCode == ErrorCode.NoError && 0 < busDataInfosCount)
                {
                    busDataInfosArray = new BusData[busDataInfosCount];

                    // Only the filled part of the buffer is copied into the result.
                    Array.Copy(tmpArray, busDataInfosArray, busDataInfosCount);
                }
            }

            return errCode;
        }

        /// <summary>
        /// Reads the receive queue. The ReadReceiveQueueEx is a extended version of the function ReadReceiveQueue.
        /// </summary>
        /// <param name="channelHandle">The channel with a queue that is to read.</param>
        /// <param name="busDataInfosArray">The raw data received.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode ReadReceiveQueueEx(int channelHandle, out BusData[] busDataInfosArray)
        {
            UInt32 busDataInfosCount = 0;
            busDataInfosArray = new BusData[0];

            // Uses the Ex level, which matches the Ex read it sizes.
            ErrorCode errCode = GetReceiveQueueLevelEx(channelHandle, out busDataInfosCount);

            if ((errCode == ErrorCode.NoError) && (0 < busDataInfosCount))
            {
                errCode = ReadReceiveQueueEx(channelHandle, out busDataInfosArray, busDataInfosCount);
            }

            return errCode;
        }

        /// <summary>
        /// Gets the text for the specified error code.
        /// </summary>
        /// <param name="errorCode">Error code that can be returned by a method of the LIN API.</param>
        /// <param name="errorText">The text associated with the error code.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        /// 
        // NOTE!
        // In here it can be seen that the helper function _GetErrorText was already filled in .NET C# code and is therefore not part
        // of the other partial classes, where the other functions are named and implemented.

        public static ErrorCode GetErrorText(ErrorCode errorCode, out string errorText)
        {
            // MaxTextLength spaces set the size of the native output buffer.
            errorText = new String(' ', Constants.MaxTextLength);

            return _GetErrorText(errorCode, ref errorText);
        }

        /// <summary>
        /// Gets vendor specific error information.
        /// </summary>
        /// <param name="channelHandle">Handle to a LIN API channel.</param>
        /// <param name="vendorErrorCode">A vendor specific error code.</param>
        /// <param name="vendorErrorText">A text that associated with the vendor specific error code.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode GetLastVendorSpecificError(int channelHandle, out int vendorErrorCode, out string vendorErrorText)
        {
            // The text buffer is padded to MaxTextLength; the error code itself comes back through
            // the out int.
            vendorErrorText = new String(' ', Constants.MaxTextLength);

            return _GetLastVendorSpecificError(channelHandle, out vendorErrorCode, ref vendorErrorText);
        }

        /// <summary>
        /// Converts the LIN API version to its string representation
        /// </summary>
        /// <param name="apiVersion">API version in integer representation</param>
        /// <param name="apiVersionString">Corresponding string representation.</param>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public static ErrorCode ConvertApiVersionToString(UInt32 apiVersion, out string apiVersionString)
        {
            // Version strings get a MaxNameLength buffer rather than MaxTextLength.
            apiVersionString = new String(' ', Constants.MaxNameLength);

            return _ConvertApiVersionToString(apiVersion, ref apiVersionString);
        }
    }

    #endregion
}
