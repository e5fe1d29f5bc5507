/*
 * Wraps native DSLIN_ entry points in managed signatures. Each wrapper copies its inputs into
 * locals, unmanaged ANSI strings or native struct buffers, and passes pointers to them to the
 * native function. It then casts the native result to ErrorCode and copies the outputs back to the
 * caller. Out and ref values are assigned whatever the native side wrote, even when the returned
 * code is an error. The array helpers take a count by ref that goes in from the caller and comes
 * back from the native side, and they convert only the smaller of that count and the array length
 * into managed structs. Unmanaged strings and search attributes are freed right after the native
 * call, so the pointers handed over are valid only for the duration of that call.
 */
using System;
using System.Runtime.InteropServices;

using SharpDX;


namespace torneTec.BusAccess.Lin
{
    /// <summary>
    /// The marshalling helpers of the DsLinApi functions and the wrappers of the functions that need no helper.
    /// </summary>
    public static partial class Functions
    {
        #region Marshalling helpers

        private unsafe static ErrorCode GetSupportedVendorsCount(out UInt32 vendorsCount)
        {
            // Starts at 0, so the caller gets 0 if the native side leaves the value untouched.
            UInt32 count = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_GetSupportedVendorsCount_(&count);
            vendorsCount = count;

            return errCode;
        }

        private unsafe static ErrorCode _GetVendorInformation(ref UInt32 vendorsCount, VendorInfo[] vendorsArray)
        {
            // The native buffer lives on the stack and is sized by the managed array, not by the
            // count. A large vendorsArray therefore costs stack space in proportion to its length.
            VendorInfo.__Native* natives = stackalloc VendorInfo.__Native[vendorsArray.Length];
            // The caller's count is passed in unchanged, and the native function overwrites it
            // with the count it reports.
            UInt32 count = vendorsCount;

            ErrorCode errCode = (ErrorCode)DSLIN_GetVendorInformation_(&count, natives);

            vendorsCount = count;
            // The count is bounded by both values. For example, with 4 array slots and a native
            // count of 6, vendorsCount becomes 6 but only entries 0 to 3 are filled. Entries past
            // the copied range keep their previous managed values.
            for (int i = 0; i < count && i < vendorsArray.Length; i++)
                vendorsArray[i].__MarshalFrom(ref natives[i]);

            return errCode;
        }

        // The search attributes go to unmanaged memory as one native array; a null array stays a null pointer.
        private unsafe static IntPtr MarshalSearchAttributes(ChannelsSearchAttribute[] attributesArray)
        {
            // An empty array is treated like null, so the native side receives a null pointer
            // whenever there is nothing to search by.
            if (attributesArray == null || attributesArray.Length == 0)
                return IntPtr.Zero;

            // The caller owns this block and must release it with Marshal.FreeHGlobal after the
            // native call.
            IntPtr natives = Marshal.AllocHGlobal(sizeof(ChannelsSearchAttribute.__Native) * attributesArray.Length);
            ChannelsSearchAttribute.__Native* native = (ChannelsSearchAttribute.__Native*)natives;
            for (int i = 0; i < attributesArray.Length; i++)
            {
                // Each slot is zeroed first because __MarshalTo copies at most MaxNameLength - 1
                // text bytes. The zeroed last byte keeps the fixed text field zero-terminated even
                // for long values.
                native[i] = default(ChannelsSearchAttribute.__Native);
                attributesArray[i].__MarshalTo(ref native[i]);
            }

            return natives;
        }

        private unsafe static ErrorCode _GetAvailableChannelsCount(out UInt32 channelsCount, UInt32 searchAttributesCount, ChannelsSearchAttribute[] searchAttributesArray)
        {
            UInt32 count = 0;
            IntPtr attributes = MarshalSearchAttributes(searchAttributesArray);

            // searchAttributesCount is passed exactly as given and is not derived from the array
            // length. The pointer may be IntPtr.Zero when no attributes were supplied.
            ErrorCode errCode = (ErrorCode)DSLIN_GetAvailableChannelsCount_(&count, searchAttributesCount, (void*)attributes);

            Marshal.FreeHGlobal(attributes);
            channelsCount = count;

            return errCode;
        }

        private unsafe static ErrorCode _GetAvailableChannels(ref UInt32 channelsCount, ChannelInfo[] channelsArray, UInt32 searchAttributesCount, ChannelsSearchAttribute[] searchAttributesArray)
        {
            // This managed array is pinned with fixed only for the native call. Its entries are
            // then converted one by one into channelsArray.
            ChannelInfo.__Native[] natives = new ChannelInfo.__Native[channelsArray.Length];
            IntPtr attributes = MarshalSearchAttributes(searchAttributesArray);
            UInt32 count = channelsCount;
            ErrorCode errCode;

            fixed (ChannelInfo.__Native* native = natives)
                errCode = (ErrorCode)DSLIN_GetAvailableChannels_(&count, native, searchAttributesCount, (void*)attributes);

            // The attribute block is released before the results are read back, since the native
            // function no longer needs it.
            Marshal.FreeHGlobal(attributes);
            channelsCount = count;
            // As in _GetVendorInformation, channelsCount reports the native count while at most
            // channelsArray.Length entries are filled.
            for (int i = 0; i < count && i < channelsArray.Length; i++)
                channelsArray[i].__MarshalFrom(ref natives[i]);

            return errCode;
        }

        private unsafe static ErrorCode _IsChannelAvailable(string vendorName, string interfaceName, string interfaceSerialNumber, string channelIdentifier,
            out bool channelIsAvailable, UInt32 searchAttributesCount, ChannelsSearchAttribute[] searchAttributesArray)
        {
            // All four names are passed as separate unmanaged ANSI copies. Each copy is freed
            // after the call, whatever the returned code.
            IntPtr lpsz_VendorName = Utilities.StringToHGlobalAnsi(vendorName);
            IntPtr lpsz_InterfaceName = Utilities.StringToHGlobalAnsi(interfaceName);
            IntPtr lpsz_InterfaceSerial = Utilities.StringToHGlobalAnsi(interfaceSerialNumber);
            IntPtr lpsz_ChannelIdentifier = Utilities.StringToHGlobalAnsi(channelIdentifier);
            IntPtr attributes = MarshalSearchAttributes(searchAttributesArray);
            int isAvailable = 0;

            ErrorCode errCode = (ErrorCode)DSLIN_IsChannelAvailable_((void*)lpsz_VendorName, (void*)lpsz_InterfaceName,
                (void*)lpsz_InterfaceSerial, (void*)lpsz_ChannelIdentifier, &isAvailable, searchAttributesCount, (void*)attributes);

            Marshal.FreeHGlobal(lpsz_VendorName);
            Marshal.FreeHGlobal(lpsz_InterfaceName);
            Marshal.FreeHGlobal(lpsz_InterfaceSerial);
            Marshal.FreeHGlobal(lpsz_ChannelIdentifier);
            Marshal.FreeHGlobal(attributes);
            // The native side reports availability as an int, and any nonzero value means
            // available.
            channelIsAvailable = isAvailable != 0;

            return errCode;
        }

        /// <summary>
        /// Returns a count of LIN frames, the element type that _ReadReceiveQueue reads.
        /// </summary>
        private unsafe static ErrorCode GetReceiveQueueLevel(int channelHandle, out UInt32 linFramesCount)
        {
            UInt32 count = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_GetReceiveQueueLevel_(channelHandle, &count);
            linFramesCount = count;

            return errCode;
        }

        /// <summary>
        /// Returns a count of BusData entries, the element type that _ReadReceiveQueueEx reads,
        /// rather than a count of LIN frames.
        /// </summary>
        private unsafe static ErrorCode GetReceiveQueueLevelEx(int channelHandle, out UInt32 busDataInfosCount)
        {
            UInt32 count = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_GetReceiveQueueLevelEx_(channelHandle, &count);
            busDataInfosCount = count;

            return errCode;
        }

        private unsafe static ErrorCode _ReadReceiveQueue(int channelHandle, ref UInt32 linFramesCount, LinFrame[] linFramesArray)
        {
            LinFrame.__Native[] natives = new LinFrame.__Native[linFramesArray.Length];
            UInt32 count = linFramesCount;
            ErrorCode errCode;

            fixed (LinFrame.__Native* native = natives)
                errCode = (ErrorCode)DSLIN_ReadReceiveQueue_(channelHandle, &count, native);

            linFramesCount = count;
            // LinFrame.__MarshalFrom trims Data to the frame's DLC, capped at
            // Constants.MaxDataLength. A frame with DLC 4 therefore yields a 4-byte Data array.
            for (int i = 0; i < count && i < linFramesArray.Length; i++)
                linFramesArray[i].__MarshalFrom(ref natives[i]);

            return errCode;
        }

        private unsafe static ErrorCode _ReadReceiveQueueEx(int channelHandle, ref UInt32 busDataInfosCount, BusData[] busDataInfosArray)
        {
            BusData.__Native[] natives = new BusData.__Native[busDataInfosArray.Length];
            UInt32 count = busDataInfosCount;
            ErrorCode errCode;

            fixed (BusData.__Native* native = natives)
                errCode = (ErrorCode)DSLIN_ReadReceiveQueueEx_(channelHandle, &count, native);

            busDataInfosCount = count;
            // BusData.__MarshalFrom copies the full Constants.MaxBusDataLength bytes, and its Data
            // property trims them to ByteCount only when read.
            for (int i = 0; i < count && i < busDataInfosArray.Length; i++)
                busDataInfosArray[i].__MarshalFrom(ref natives[i]);

            return errCode;
        }

        private unsafe static ErrorCode _GetLastVendorSpecificError(int channelHandle, out int vendorErrorCode, ref string vendorErrorText)
        {
            // The caller's string seeds the unmanaged buffer that the native function writes the
            // vendor text into. The size of that buffer comes from Utilities.StringToHGlobalAnsi.
            IntPtr lpsz_VendorErrorText = Utilities.StringToHGlobalAnsi(vendorErrorText);
            int code = 0;

            ErrorCode errCode = (ErrorCode)DSLIN_GetLastVendorSpecificError_(channelHandle, &code, (void*)lpsz_VendorErrorText);

            vendorErrorCode = code;
            // The text must be read back before the buffer is freed on the next line. At most
            // Constants.MaxTextLength characters are taken from it.
            vendorErrorText = Utilities.PtrToStringAnsi(lpsz_VendorErrorText, Constants.MaxTextLength);
            Marshal.FreeHGlobal(lpsz_VendorErrorText);

            return errCode;
        }

        #endregion


        #region API functions

        /// <summary>
        /// Registers a LIN channel. Empty strings match any serial number or the first free channel.
        /// </summary>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public unsafe static ErrorCode RegisterChannel(string vendorName, string interfaceName, string interfaceSerialNumber, string channelIdentifier, out int channelHandle)
        {
            // The names go to the native side as unmanaged ANSI copies and are freed right after
            // registration. channelHandle keeps 0 unless the native side writes a handle.
            IntPtr lpsz_VendorName = Utilities.StringToHGlobalAnsi(vendorName);
            IntPtr lpsz_InterfaceName = Utilities.StringToHGlobalAnsi(interfaceName);
            IntPtr lpsz_InterfaceSerial = Utilities.StringToHGlobalAnsi(interfaceSerialNumber);
            IntPtr lpsz_ChannelIdentifier = Utilities.StringToHGlobalAnsi(channelIdentifier);
            int handle = 0;

            ErrorCode errCode = (ErrorCode)DSLIN_RegisterChannel_((void*)lpsz_VendorName, (void*)lpsz_InterfaceName,
                (void*)lpsz_InterfaceSerial, (void*)lpsz_ChannelIdentifier, &handle);

            Marshal.FreeHGlobal(lpsz_VendorName);
            Marshal.FreeHGlobal(lpsz_InterfaceName);
            Marshal.FreeHGlobal(lpsz_InterfaceSerial);
            Marshal.FreeHGlobal(lpsz_ChannelIdentifier);
            channelHandle = handle;

            return errCode;
        }

        /// <summary>
        /// Initializes a registered LIN channel. A channel with a fixed controller configuration returns the values it uses.
        /// </summary>
        /// <returns>
        ///     In case of success, ErrorCode.NoError is returned.
        ///     In case of failure, the appropriate ErrorCode is returned.
        /// </returns>
        public unsafe static ErrorCode InitChannel(int channelHandle, ref Mode mode, ref Protocol protocol, ref UInt32 baudrate)
        {
            // The ref values are copied into locals so that pointers to them can be passed. The
            // native side may overwrite all three, and they are copied back even when an error
            // code is returned.
            Mode linMode = mode;
            Protocol linProtocol = protocol;
            UInt32 linBaudrate = baudrate;

            ErrorCode errCode = (ErrorCode)DSLIN_InitChannel_(channelHandle, &linMode, &linProtocol, &linBaudrate);

            mode = linMode;
            protocol = linProtocol;
            baudrate = linBaudrate;

            return errCode;
        }

        public unsafe static ErrorCode GetChannelCapabilities(int channelHandle, out ChannelCapability channelCapabilities)
        {
            ChannelCapability capabilities = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_GetChannelCapabilities_(channelHandle, &capabilities);
            channelCapabilities = capabilities;

            return errCode;
        }

        public unsafe static ErrorCode IsChannelAccessible(int channelHandle, out bool channelIsAccessible)
        {
            int isAccessible = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_IsChannelAccessible_(channelHandle, &isAccessible);
            channelIsAccessible = isAccessible != 0;

            return errCode;
        }

        public unsafe static ErrorCode GetBaudrate(int channelHandle, out UInt32 baudrate)
        {
            UInt32 value = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_GetBaudrate_(channelHandle, &value);
            baudrate = value;

            return errCode;
        }

        /// <summary>
        /// Gets the baudrate measured on the bus.
        /// </summary>
        public unsafe static ErrorCode ScanBaudrate(int channelHandle, out UInt32 baudrate)
        {
            UInt32 value = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_ScanBaudrate_(channelHandle, &value);
            baudrate = value;

            return errCode;
        }

        public unsafe static ErrorCode GetLinMode(int channelHandle, out Mode mode)
        {
            Mode value = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_GetLinMode_(channelHandle, &value);
            mode = value;

            return errCode;
        }

        public unsafe static ErrorCode GetLinProtocol(int channelHandle, out Protocol protocol)
        {
            Protocol value = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_GetLinProtocol_(channelHandle, &value);
            protocol = value;

            return errCode;
        }

        public unsafe static ErrorCode GetHardwareTime(int channelHandle, out UInt64 hardwareTime)
        {
            UInt64 value = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_GetHardwareTime_(channelHandle, &value);
            hardwareTime = value;

            return errCode;
        }

        /// <summary>
        /// Gets the number of hardware time ticks per second.
        /// </summary>
        public unsafe static ErrorCode GetHardwareTimeResolution(int channelHandle, out UInt32 ticksPerSecond)
        {
            UInt32 value = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_GetHardwareTimeResolution_(channelHandle, &value);
            ticksPerSecond = value;

            return errCode;
        }

        public unsafe static ErrorCode GetRxDLC(int channelHandle, byte frameId, out byte dlc)
        {
            byte value = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_GetRxDLC_(channelHandle, frameId, &value);
            dlc = value;

            return errCode;
        }

        public unsafe static ErrorCode GetRxChecksumType(int channelHandle, byte frameId, out ChecksumType checksumType)
        {
            ChecksumType value = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_GetRxChecksumType_(channelHandle, frameId, &value);
            checksumType = value;

            return errCode;
        }

        /// <summary>
        /// The ETF ID selects an entry, and the native side returns its associated frame IDs packed
        /// into one 64-bit value.
        /// </summary>
        public unsafe static ErrorCode GetBusStatisticsETFInfo(int channelHandle, byte eTFID, out UInt64 associatedFrameIDs)
        {
            UInt64 value = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_GetBusStatisticsETFInfo_(channelHandle, eTFID, &value);
            associatedFrameIDs = value;

            return errCode;
        }

        /// <summary>
        /// Gets the bus statistics held by a bus data entry of type BusDataType.BusStatistics.
        /// </summary>
        public unsafe static ErrorCode EncodeBusStatistics(BusData busData, out BusStatistics busStatistics)
        {
            // The managed entry is converted into a stack-local native copy, and the native
            // function reads the statistics from that copy.
            BusData.__Native native = default(BusData.__Native);
            BusStatistics statistics = default(BusStatistics);
            busData.__MarshalTo(ref native);

            ErrorCode errCode = (ErrorCode)DSLIN_EncodeBusStatistics_(&native, &statistics);

            // __MarshalFree runs on the native copy only after the native function has returned.
            busData.__MarshalFree(ref native);
            busStatistics = statistics;

            return errCode;
        }

        /// <summary>
        /// Gets the data length of a LIN frame from its ID (LIN 1.x length coding).
        /// </summary>
        public unsafe static ErrorCode CalculateDLCFromLinFrameID(byte frameId, out byte dlc)
        {
            byte value = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_CalculateDLCFromLinFrameID_(frameId, &value);
            dlc = value;

            return errCode;
        }

        public unsafe static ErrorCode CalculateLinFrameProtectedID(byte frameId, out byte protectedId)
        {
            byte value = 0;
            ErrorCode errCode = (ErrorCode)DSLIN_CalculateLinFrameProtectedID_(frameId, &value);
            protectedId = value;

            return errCode;
        }

        public unsafe static ErrorCode CalculateLinFrameChecksum(byte frameId, byte[] data, ChecksumType checksumType, out byte checksum)
        {
            byte value = 0;
            ErrorCode errCode;

            // An empty array pins as a null pointer with length 0. The length is cast to byte, so
            // only its low 8 bits reach the native side; for example, 256 becomes 0.
            fixed (byte* pData = data)
                errCode = (ErrorCode)DSLIN_CalculateLinFrameChecksum_(frameId, pData, (byte)data.Length, &checksumType, &value);
            checksum = value;

            return errCode;
        }

        public unsafe static ErrorCode CheckLinFrameChecksum(byte frameId, byte[] data, ChecksumType checksumType, byte checksum, out bool checksumIsValid)
        {
            int isValid = 0;
            ErrorCode errCode;

            fixed (byte* pData = data)
                errCode = (ErrorCode)DSLIN_CheckLinFrameChecksum_(frameId, pData, (byte)data.Length, (byte)checksumType, &checksum, &isValid);
            checksumIsValid = isValid != 0;

            return errCode;
        }

        #endregion
    }
}
