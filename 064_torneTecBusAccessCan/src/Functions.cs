/*
 * Wraps the native CAN access library DsCanApi20.dll in static methods that take and return
 * managed types. Private extern declarations bind each native entry point with the stdcall
 * convention, and public methods turn managed arguments into raw pointers and cast the native int
 * result to ErrorCode. Text outputs share one pattern: a public method fills a string with spaces
 * to fix a buffer size, a private helper copies it into unmanaged ANSI memory, passes that
 * pointer, reads the text back and frees the memory. Array outputs first get a count, fill a
 * temporary array of that size, then trim the result to the count the call reports back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace torneTec.BusAccess.Can
{
    public static unsafe partial class Functions
    {
        /// <summary>
        /// Every import below binds by explicit EntryPoint with stdcall and skips the runtime's
        /// unmanaged-code security stack walk on each call. All of them return a native int that
        /// the wrappers cast to ErrorCode, except the two DLC conversions, which return ushort.
        /// Pointer parameters are typed void* so callers pass raw buffers or addresses of locals.
        /// </summary>
        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_InitChannel", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_InitChannel_(int channelHandle, int receiveQueueSize, uint baudrate, bool silentMode, void* bitTimingParameters);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetHardwareTimeResolution", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetHardwareTimeResolution_(int channelHandle, void* resolution);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ActivateChannel", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_ActivateChannel_(int channelHandle);

        /// <summary>
        /// Takes the raw statistics bytes and the address of the structure to fill. The public
        /// wrapper always passes exactly 64 bytes here.
        /// </summary>
        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_EncodeBusStatistics", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_EncodeBusStatistics_(void* dataBytes, void* busStatistics);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_TransmitMessages", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_TransmitMessages_(int channelHandle, uint canMessagesCount, void* canMessagesArray);

        /// <summary>
        /// Same inputs as DSCAN_TransmitMessages_, plus the address of a counter for the sent
        /// messages.
        /// </summary>
        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_TransmitMessagesSentCtr", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_TransmitMessagesSentCtr_(int channelHandle, uint canMessagesCount, void* canMessagesArray, void* sentMessagesCount);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ConvertBitTimingParametersToBaudrate", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_ConvertBitTimingParametersToBaudrate_(uint clockFrequency, void* bitTimingParameters, void* baudrate);

        /// <summary>
        /// The count is passed by address so the call can take the buffer capacity in and hand the
        /// number of messages read back through the same location.
        /// </summary>
        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ReadReceiveQueueAndDeactivateChannel", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_ReadReceiveQueueAndDeactivateChannel_(int channelHandle, void* canMessagesCount, void* canMessagesArray);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_UnregisterChannel", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_UnregisterChannel_(int channelHandle);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ReadReceiveQueue", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_ReadReceiveQueue_(int channelHandle, void* canMessagesCount, void* canMessagesArray);

        /// <summary>
        /// Search attributes go as a count plus an array pointer; callers pass a count of 0 when
        /// they have no attribute array.
        /// </summary>
        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetAvailableChannelsCount", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetAvailableChannelsCount_(void* channelsCount, uint additionalSearchAttributesCount, void* additionalSearchAttributesArray);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetSupportedVendorsCount", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetSupportedVendorsCount_(void* vendorsCount);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ConvertBusTimingRegistersToBitTimingParameters", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_ConvertBusTimingRegistersToBitTimingParameters_(byte busTimingRegister0, byte busTimingRegister1, void* bitTimingParameters);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_DeactivateChannel", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_DeactivateChannel_(int channelHandle);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ConvertBaudrateToBitTimingParametersWithSameSPAndBRP", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_ConvertBaudrateToBitTimingParametersWithSameSPAndBRP_(uint baudrate, void* referenceBitTimingParameters, uint clockFrequency, void* bitTimingParameters);

        /// <summary>
        /// All four identifying strings go as pointers to ANSI text, and the new handle is written
        /// through the last pointer.
        /// </summary>
        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_RegisterChannel", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_RegisterChannel_(void* vendorName, void* interfaceName, void* interfaceSerialNumber, void* channelIdentifier, void* channelHandle);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_SetBaudrate", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_SetBaudrate_(int channelHandle, uint baudrate, void* bitTimingParameters, void* dataBitTimingParameters);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ResetHardwareTime", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_ResetHardwareTime_(int channelHandle);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetBusType", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetBusType_(void* vendorName, void* interfaceName, void* busType);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetErrorText", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetErrorText_(int errorCode, void* errorText);

        /// <summary>
        /// Returns the result directly instead of an error code, so a bad input cannot be reported
        /// through ErrorCode.
        /// </summary>
        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ConvertByteCountToDlc", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern ushort DSCAN_ConvertByteCountToDlc_(ushort byteCount);

        /// <summary>
        /// The bool goes through default P/Invoke marshalling, which passes it as a 4-byte Win32
        /// BOOL.
        /// </summary>
        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_EnableBusStatistics", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_EnableBusStatistics_(int channelHandle, bool enable);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ConvertBaudrateToBitTimingParameters", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_ConvertBaudrateToBitTimingParameters_(uint baudrate, uint clockFrequency, void* bitTimingParameters);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ConvertBitTimingParametersToBusTimingRegisters", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_ConvertBitTimingParametersToBusTimingRegisters_(void* bitTimingParameters, void* busTimingRegister0, void* busTimingRegister1);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetLastVendorSpecificError", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetLastVendorSpecificError_(int channelHandle, void* vendorErrorCode, void* vendorErrorText);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ConvertDlcToByteCount", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern ushort DSCAN_ConvertDlcToByteCount_(ushort dLC);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_IsChannelAvailable", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_IsChannelAvailable_(void* vendorName, void* interfaceName, void* interfaceSerialNumber, void* channelIdentifier, void* channelIsAvailable, uint additionalSearchAttributesCount, void* additionalSearchAttributesArray);

        /// <summary>
        /// The event handle travels as a raw pointer taken from the caller's IntPtr.
        /// </summary>
        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_SetEventNotification", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_SetEventNotification_(int channelHandle, void* eventHandle, uint receiveQueueLevel);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_SetAcceptance", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_SetAcceptance_(int channelHandle, uint standardCanIdentifiersCode, uint standardCanIdentifiersMask, uint extendedCanIdentifiersCode, uint extendedCanIdentifiersMask);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetVendorInformation", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetVendorInformation_(void* vendorsCount, void* vendorsArray);

        /// <summary>
        /// Combines two code/mask pairs of one identifier type into a single pair written through
        /// the code and mask pointers.
        /// </summary>
        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_MergeAcceptanceFilter", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_MergeAcceptanceFilter_(uint firstCode, uint firstMask, uint secondCode, uint secondMask, int canIdentifiersType, void* code, void* mask);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_FlushReceiveQueue", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_FlushReceiveQueue_(int channelHandle);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_IsChannelAccessible", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_IsChannelAccessible_(int channelHandle, void* channelIsAccessible);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_SetChannelOutput", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_SetChannelOutput_(int channelHandle, bool silentMode);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetChannelInformation", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetChannelInformation_(int channelHandle, void* vendorName, void* interfaceName, void* interfaceSerialNumber, void* channelIdentifier);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetReceiveQueueLevel", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetReceiveQueueLevel_(int channelHandle, void* receiveQueueLevel);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetBaudrate", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetBaudrate_(int channelHandle, void* baudrate, void* bitTimingParameters, void* dataBaudrate, void* dataBitTimingParameters);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetBusInfo", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetBusInfo_(int channelHandle, void* busInfo);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_SetTransmitAcknowledge", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_SetTransmitAcknowledge_(int channelHandle, bool transmitAcknowledge);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetHardwareTime", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetHardwareTime_(int channelHandle, void* hardwareTime);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_FlushTransmitQueue", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_FlushTransmitQueue_(int channelHandle);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetChannelCapabilities", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetChannelCapabilities_(int channelHandle, void* channelCapabilities);

        /// <summary>
        /// Computes one code/mask pair from an identifier array and its element count.
        /// </summary>
        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_CalculateAcceptanceFilter", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_CalculateAcceptanceFilter_(void* canIdentifiersArray, uint canIdentifiersCount, int canIdentifiersType, void* code, void* mask);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_GetAvailableChannels", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_GetAvailableChannels_(void* channelsCount, void* channelsArray, uint additionalSearchAttributesCount, void* additionalSearchAttributesArray);

        /// <summary>
        /// Derives both nominal and data bit timing from two baudrates, a clock frequency and a
        /// sample point, filling two structures.
        /// </summary>
        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ConvertBaudratesToBitTimingParameters", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_ConvertBaudratesToBitTimingParameters_(uint baudrate, uint dataBaudrate, uint clockFrequency, uint samplePoint, void* bitTimingParameters, void* dataBitTimingParameters);

        [DllImport("DsCanApi20.dll", EntryPoint = "DSCAN_ConvertApiVersionToString", CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
        private static extern int DSCAN_ConvertApiVersionToString_(uint apiVersion, void* apiVersionString);

        /// <summary>
        /// The handle goes through unchanged; the native result is returned as ErrorCode and never
        /// turned into an exception. The next three wrappers follow the same form.
        /// </summary>
        public static ErrorCode ActivateChannel(int channelHandle)
        {
            return (ErrorCode)DSCAN_ActivateChannel_(channelHandle);
        }

        public static ErrorCode UnregisterChannel(int channelHandle)
        {
            return (ErrorCode)DSCAN_UnregisterChannel_(channelHandle);
        }

        public static ErrorCode DeactivateChannel(int channelHandle)
        {
            return (ErrorCode)DSCAN_DeactivateChannel_(channelHandle);
        }

        public static ErrorCode ResetHardwareTime(int channelHandle)
        {
            return (ErrorCode)DSCAN_ResetHardwareTime_(channelHandle);
        }
        
        /// <summary>
        /// Passes all three strings as unmanaged ANSI copies; only busType is read back, so its
        /// incoming length sets the output buffer size.
        /// </summary>
        private static ErrorCode _GetBusType(string vendorName, string interfaceName, ref string busType)
        {
            var vendorName_pString = SharpDX.Utilities.StringToHGlobalAnsi(vendorName);
            var interfaceName_pString = SharpDX.Utilities.StringToHGlobalAnsi(interfaceName);
            // busType's current content matters only for its length: the space-filled string from
            // GetBusType becomes a 256-character buffer.
            var busType_pString = SharpDX.Utilities.StringToHGlobalAnsi(busType);
            // ToPointer turns each IntPtr from the allocation into the void* the import expects.
            var errorCode = (ErrorCode)DSCAN_GetBusType_(vendorName_pString.ToPointer(),
                                                         interfaceName_pString.ToPointer(),
                                                         busType_pString.ToPointer());

            // The two input copies are freed before the output is read; they are not needed once
            // the native call has returned.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(vendorName_pString);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(interfaceName_pString);
            // Reads the buffer back, using the original buffer length as the length argument, and
            // only then frees the memory, since that string is still needed at this point.
            busType =  SharpDX.Utilities.PtrToStringAnsi(busType_pString, busType.Length);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(busType_pString);
            return errorCode;
        }

        /// <summary>
        /// Fixes the output buffer at 0x100 (256) characters by preallocating busType before the
        /// shared helper runs.
        /// </summary>
        public static ErrorCode GetBusType(string vendorName, string interfaceType, out string busType)
        {
            busType = new string(' ', 0x100);
            return _GetBusType(vendorName, interfaceType, ref busType);
        }

        /// <summary>
        /// Same buffer pattern as _GetBusType with a single output string; the ErrorCode is passed
        /// to the native call as its underlying int.
        /// </summary>
        private static ErrorCode _GetErrorText(ErrorCode errorCode, ref string errorText)
        {
            var errorText_pString = SharpDX.Utilities.StringToHGlobalAnsi(errorText);
            var error = (ErrorCode)DSCAN_GetErrorText_((int)errorCode,
                                                       errorText_pString.ToPointer());
            // The read-back happens before FreeHGlobal, because the text is taken from that
            // unmanaged buffer.
            errorText = SharpDX.Utilities.PtrToStringAnsi(errorText_pString, errorText.Length);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(errorText_pString);
            return error;
        }

        /// <summary>
        /// Plain pass-through of the native conversion; the result is returned as the native call
        /// gives it.
        /// </summary>
        public static ushort ConvertByteCountToDlc(ushort byteCount)
        {
            return DSCAN_ConvertByteCountToDlc_(byteCount);
        }

        public static ErrorCode EnableBusStatistics(int channelHandle, bool enable)
        {
            return (ErrorCode)DSCAN_EnableBusStatistics_(channelHandle,
                                                         enable);
        }

        /// <summary>
        /// Inverse of ConvertByteCountToDlc, also a plain pass-through with no error code.
        /// </summary>
        public static ushort ConvertDlcToByteCount(ushort dLC)
        {
            return DSCAN_ConvertDlcToByteCount_(dLC);
        }

        /// <summary>
        /// eventHandle must be a handle value the native side can use; it is only reinterpreted as
        /// a pointer, not duplicated or checked. receiveQueueLevel goes through as given.
        /// </summary>
        public static ErrorCode SetEventNotification(int channelHandle, IntPtr eventHandle, uint receiveQueueLevel)
        {
            return (ErrorCode)DSCAN_SetEventNotification_(channelHandle,
                                                          eventHandle.ToPointer(),
                                                          receiveQueueLevel);
        }

        /// <summary>
        /// Takes separate code and mask values for standard and extended identifiers and forwards
        /// all four unchanged.
        /// </summary>
        public static ErrorCode SetAcceptance(
            int channelHandle,
            uint standardCanIdentifiersCode,
            uint standardCanIdentifiersMask,
            uint extendedCanIdentifiersCode,
            uint extendedCanIdentifiersMask)
        {
            return (ErrorCode)DSCAN_SetAcceptance_(
                channelHandle,
                standardCanIdentifiersCode,
                standardCanIdentifiersMask,
                extendedCanIdentifiersCode,
                extendedCanIdentifiersMask);
        }

        public static ErrorCode FlushReceiveQueue(int channelHandle)
        {
            return (ErrorCode)DSCAN_FlushReceiveQueue_(channelHandle);
        }

        /// <summary>
        /// silentMode goes through as a 4-byte BOOL, as with the other bool parameters.
        /// </summary>
        public static ErrorCode SetChannelOutput(int channelHandle, bool silentMode)
        {
            return (ErrorCode)DSCAN_SetChannelOutput_(channelHandle,
                                                      silentMode);
        }

        /// <summary>
        /// Four-output form of the ANSI buffer pattern: each ref string sets its own buffer size,
        /// and each one is read back and freed in turn.
        /// </summary>
        private static ErrorCode _GetChannelInformation(
            int channelHandle,
            ref string vendorName,
            ref string interfaceName,
            ref string interfaceSerialNumber,
            ref string channelIdentifier)
        {
            var vendorName_pString = SharpDX.Utilities.StringToHGlobalAnsi(vendorName);
            var interfaceName_pString = SharpDX.Utilities.StringToHGlobalAnsi(interfaceName);
            var interfaceSerialNumber_pString = SharpDX.Utilities.StringToHGlobalAnsi(interfaceSerialNumber);
            var channelIdentifier_pString = SharpDX.Utilities.StringToHGlobalAnsi(channelIdentifier);
            // All four buffers are handed over in one call; the error code is kept and returned
            // only after every buffer has been read back and freed.
            var errorCode = (ErrorCode)DSCAN_GetChannelInformation_(channelHandle,
                                                                    vendorName_pString.ToPointer(),
                                                                    interfaceName_pString.ToPointer(),
                                                                    interfaceSerialNumber_pString.ToPointer(),
                                                                    channelIdentifier_pString.ToPointer());
            // Each read-back uses the string's original length, here the 0x800 set by
            // GetChannelInformation.
            vendorName = SharpDX.Utilities.PtrToStringAnsi(vendorName_pString, vendorName.Length);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(vendorName_pString);
            interfaceName = SharpDX.Utilities.PtrToStringAnsi(interfaceName_pString, interfaceName.Length);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(interfaceName_pString);
            interfaceSerialNumber = SharpDX.Utilities.PtrToStringAnsi(interfaceSerialNumber_pString, interfaceSerialNumber.Length);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(interfaceSerialNumber_pString);
            channelIdentifier = SharpDX.Utilities.PtrToStringAnsi(channelIdentifier_pString, channelIdentifier.Length);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(channelIdentifier_pString);
            return errorCode;
        }

        /// <summary>
        /// transmitAcknowledge is forwarded as a 4-byte BOOL; the native result is returned as
        /// ErrorCode.
        /// </summary>
        public static ErrorCode SetTransmitAcknowledge(int channelHandle, bool transmitAcknowledge)
        {
            return (ErrorCode)DSCAN_SetTransmitAcknowledge_(channelHandle,
                                                            transmitAcknowledge);
        }

        public static ErrorCode FlushTransmitQueue(int channelHandle)
        {
            return (ErrorCode)DSCAN_FlushTransmitQueue_(channelHandle);
        }

        /// <summary>
        /// Single-output ANSI buffer helper; apiVersionString's length fixes the buffer size.
        /// </summary>
        private static ErrorCode _ConvertApiVersionToString(uint apiVersion, ref string apiVersionString)
        {
            var apiVersionString_pString = SharpDX.Utilities.StringToHGlobalAnsi(apiVersionString);
            var errorCode = (ErrorCode)DSCAN_ConvertApiVersionToString_(apiVersion,
                                                                        apiVersionString_pString.ToPointer());
            // Read back before the free, as in the other string helpers.
            apiVersionString = SharpDX.Utilities.PtrToStringAnsi(apiVersionString_pString, apiVersionString.Length);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(apiVersionString_pString);
            return errorCode;
        }

        /// <summary>
        /// Two-step query: it gets the supported vendor count, fills a temporary array of that
        /// size, then copies out only the count the second call reports. For example, a count of 4
        /// followed by a reported fill of 3 gives a 3-element array.
        /// </summary>
        public static ErrorCode GetVendorInformation(out VendorInfo[] vendorsArray)
        {
            uint vendorsCount = 0;
            // vendorsArray starts as an empty array, so callers get an empty array rather than
            // null on any error or zero count.
            vendorsArray = new VendorInfo[0];
            var errorCode = GetSupportedVendorsCount(out vendorsCount);
            // A zero count returns NoError with the empty array, and no fill call is made.
            if (errorCode == ErrorCode.NoError && 0 < vendorsCount)
            {
                var vendorList = new VendorInfo[(int)vendorsCount];
                // vendorsCount goes in as the capacity and may come back smaller.
                errorCode = _GetVendorInformation(ref vendorsCount, vendorList);
                if (errorCode == ErrorCode.NoError && 0 < vendorsCount)
                {
                    vendorsArray = new VendorInfo[(int)vendorsCount];
                    // The copy trims any unused tail slots of the temporary array.
                    Array.Copy(vendorList, vendorsArray, (int)vendorsCount);
                }
            }

            return errorCode;
        }

        /// <summary>
        /// A null attribute array is allowed and turns into a count of 0.
        /// </summary>
        public static ErrorCode GetAvailableChannelsCount(
            out uint channelsCount,
            ChannelsSearchAttribute[] additionalSearchAttributesArray = null)
        {
            var additionalSearchAttributesCount = (uint)(additionalSearchAttributesArray != null ? additionalSearchAttributesArray.Length : 0);
            return _GetAvailableChannelsCount(out channelsCount,
                                              additionalSearchAttributesCount,
                                              additionalSearchAttributesArray);
        }

        /// <summary>
        /// Same count-then-fill pattern as GetVendorInformation, with the optional search
        /// attributes passed to both the count and the fill call.
        /// </summary>
        public static ErrorCode GetAvailableChannels(
            out ChannelInfo[] channelsArray,
            ChannelsSearchAttribute[] additionalSearchAttributesArray = null)
        {
            uint channelsCount = 0;
            channelsArray = new ChannelInfo[0];
            var errorCode = GetAvailableChannelsCount(out channelsCount, additionalSearchAttributesArray);
            if (errorCode == ErrorCode.NoError && 0 < channelsCount)
            {
                // Sized from the count just obtained; if the reported fill count is smaller, only
                // the first entries are copied out.
                var tempChannelsList = new ChannelInfo[(int)channelsCount];
                // Recomputed here because GetAvailableChannelsCount does not return the attribute
                // count.
                var additionalSearchAttributesCount = (uint)(additionalSearchAttributesArray != null ? additionalSearchAttributesArray.Length : 0);
                errorCode = _GetAvailableChannels(ref channelsCount,
                                                  tempChannelsList,
                                                  additionalSearchAttributesCount,
                                                  additionalSearchAttributesArray);
                // Both an error and a zero reported count leave the empty array in place.
                if (errorCode == ErrorCode.NoError && 0 < channelsCount)
                {
                    channelsArray = new ChannelInfo[(int)channelsCount];
                    Array.Copy(tempChannelsList, channelsArray, (int)channelsCount);
                }
            }

            return errorCode;
        }

        /// <summary>
        /// Passes the four identifying strings and the optional attributes, with null attributes
        /// turned into a count of 0; the result comes back through channelIsAvailable.
        /// </summary>
        public static ErrorCode IsChannelAvailable(
            string vendorName,
            string interfaceName,
            string interfaceSerialNumber,
            string channelIdentifier,
            out bool channelIsAvailable,
            ChannelsSearchAttribute[] additionalSearchAttributesArray = null)
        {
            var additionalSearchAttributesCount = (uint)(additionalSearchAttributesArray != null ? additionalSearchAttributesArray.Length : 0);
            return _IsChannelAvailable(vendorName,
                                       interfaceName,
                                       interfaceSerialNumber,
                                       channelIdentifier,
                                       out channelIsAvailable,
                                       additionalSearchAttributesCount,
                                       additionalSearchAttributesArray);
        }
        
        /// <summary>
        /// Preallocates four 0x800 (2048) character buffers, one for each text field, before
        /// calling the shared helper.
        /// </summary>
        public static ErrorCode GetChannelInformation(
            int channelHandle,
            out string vendorName,
            out string interfaceName,
            out string interfaceSerialNumber,
            out string channelIdentifier)
        {
            vendorName = new string(' ', 0x800);
            interfaceName = new string(' ', 0x800);
            interfaceSerialNumber = new string(' ', 0x800);
            channelIdentifier = new string(' ', 0x800);
            return _GetChannelInformation(channelHandle,
                                          ref vendorName,
                                          ref interfaceName,
                                          ref interfaceSerialNumber,
                                          ref channelIdentifier);
        }

        /// <summary>
        /// Reads at most canMessagesCount messages. A count of 0 returns NoError with an empty
        /// array and never calls the native side. For example, a request for 10 that reports 7 read
        /// returns exactly 7 messages.
        /// </summary>
        public static ErrorCode ReadReceiveQueue(int channelHandle, out CanMessage[] canMessagesArray, uint canMessagesCount)
        {
            var errorCode = ErrorCode.NoError;
            canMessagesArray = new CanMessage[0];
            if (0 < canMessagesCount)
            {
                // Temporary buffer at full requested capacity; canMessagesCount is passed by ref
                // and is updated to the number actually read.
                var tempMessagesList = new CanMessage[(int)canMessagesCount];
                errorCode = _ReadReceiveQueue(
                    channelHandle,
                    ref canMessagesCount,
                    tempMessagesList);
                // The copy length is the updated count, not the buffer size, so unused slots are
                // dropped.
                if (errorCode == ErrorCode.NoError && 0 < canMessagesCount)
                {
                    canMessagesArray = new CanMessage[(int)canMessagesCount];
                    Array.Copy(tempMessagesList, canMessagesArray, (int)canMessagesCount);
                }
            }

            return errorCode;
        }

        /// <summary>
        /// Asks for the current receive queue level first and then reads exactly that many
        /// messages, so messages that arrive between the two calls are not read here.
        /// </summary>
        public static ErrorCode ReadReceiveQueue(int channelHandle, out CanMessage[] canMessagesArray)
        {
            uint canMessagesCount = 0;
            canMessagesArray = new CanMessage[0];
            // An error or an empty queue returns at once with the empty array.
            var errorCode = GetReceiveQueueLevel(channelHandle, out canMessagesCount);
            if (errorCode == ErrorCode.NoError && 0 < canMessagesCount)
            {
                errorCode = ReadReceiveQueue(channelHandle, out canMessagesArray, canMessagesCount);
            }

            return errorCode;
        }

        /// <summary>
        /// Same read-and-trim logic as ReadReceiveQueue, but the native call also deactivates the
        /// channel. With a count of 0 no native call is made, so the channel is not deactivated.
        /// </summary>
        public static ErrorCode ReadReceiveQueueAndDeactivateChannel(
            int channelHandle,
            out CanMessage[] canMessagesArray,
            uint canMessagesCount)
        {
            var errorCode = ErrorCode.NoError;
            canMessagesArray = new CanMessage[0];
            if (0 < canMessagesCount)
            {
                // The uint count sizes the array directly, and Array.Copy below takes it through
                // the overload with a long length.
                var tempMessagesList = new CanMessage[canMessagesCount];
                errorCode = _ReadReceiveQueueAndDeactivateChannel(
                    channelHandle,
                    ref canMessagesCount,
                    tempMessagesList);
                // The copied array holds only the count reported back.
                if (errorCode == ErrorCode.NoError && 0 < canMessagesCount)
                {
                    canMessagesArray = new CanMessage[canMessagesCount];
                    Array.Copy(tempMessagesList, canMessagesArray, canMessagesCount);
                }
            }

            return errorCode;
        }

        /// <summary>
        /// Uses Constants.MaxRxQueueSize as the requested count. The array created here is replaced
        /// by the out result of the call below.
        /// </summary>
        public static ErrorCode ReadReceiveQueueAndDeactivateChannel(int channelHandle, out CanMessage[] canMessagesArray)
        {
            uint canMessagesCount = Constants.MaxRxQueueSize;
            canMessagesArray = new CanMessage[canMessagesCount];
            return ReadReceiveQueueAndDeactivateChannel(channelHandle, out canMessagesArray, canMessagesCount);
        }

        /// <summary>
        /// The count comes from canMessagesArray.Length, so the array must not be null; a null
        /// array throws before any native call.
        /// </summary>
        public static ErrorCode TransmitMessages(int channelHandle, CanMessage[] canMessagesArray)
        {
            return _TransmitMessages(channelHandle, (uint)canMessagesArray.Length, canMessagesArray);
        }

        public static ErrorCode TransmitMessages(int channelHandle, CanMessage canMessage)
        {
            // Wraps the single message in a one-element array and reuses the array overload.
            return TransmitMessages(channelHandle, new[] { canMessage });
        }

        /// <summary>
        /// The buffer size is Constants.MaxTextLength characters, and the text is read back by
        /// _GetErrorText.
        /// </summary>
        public static ErrorCode GetErrorText(ErrorCode errorCode, out string errorText)
        {
            errorText = new string(' ', Constants.MaxTextLength);
            return _GetErrorText(errorCode, ref errorText);
        }
        
        /// <summary>
        /// The text buffer is also Constants.MaxTextLength characters; vendorErrorCode is filled by
        /// the helper as an out value.
        /// </summary>
        public static ErrorCode GetLastVendorSpecificError(int channelHandle, out int vendorErrorCode, out string vendorErrorText)
        {
            vendorErrorText = new string(' ', Constants.MaxTextLength);
            return _GetLastVendorSpecificError(channelHandle, out vendorErrorCode, ref vendorErrorText);
        }

        public static ErrorCode CalculateAcceptanceFilter(uint[] canIdentifiersArray,
                                                   IdentifierType canIdentifiersType,
                                                   out uint code,
                                                   out uint mask)
        {
            // A null identifier array is passed on with a count of 0 instead of failing here.
            var canIdentifiersCount = (uint)(canIdentifiersArray != null ? canIdentifiersArray.Length : 0);

            return _CalculateAcceptanceFilter(canIdentifiersArray,
                                              canIdentifiersCount,
                                              canIdentifiersType,
                                              out code,
                                              out mask);
        }
        
        /// <summary>
        /// Normalizes the input to exactly 64 bytes before the native call: longer input is cut to
        /// its first 64 bytes and shorter input is padded with zeros. For example, 70 bytes become
        /// their first 64, and 10 bytes are followed by 54 zeros. A null dataBytes makes the List
        /// constructor throw.
        /// </summary>
        public static ErrorCode EncodeBusStatistics(byte[] dataBytes, out BusStatistics busStatistics)
        {
            // Default value for the out parameter; the final value comes from
            // _EncodeBusStatistics.
            busStatistics = new BusStatistics();

            // Ensure incoming byte[] is exactly 64 bytes length
            var properBytes = new List<byte>(dataBytes);
            // Exactly 64 bytes falls to the else branch, where the padding loop runs zero times.
            if (64 < properBytes.Count)
            {
                properBytes = properBytes.GetRange(0, 64);
            }
            else
            {
                while (properBytes.Count < 64)
                {
                    properBytes.Add(0);
                }
            }
            
            // ToArray gives a new 64-byte array, so the caller's array is not passed to the
            // helper.
            return _EncodeBusStatistics(properBytes.ToArray(), out busStatistics);
        }

        /// <summary>
        /// Fixes a 0x100 (256) character buffer for the version text before calling the shared
        /// helper.
        /// </summary>
        public static ErrorCode ConvertApiVersionToString(uint apiVersion, out string apiVersionString)
        {
            apiVersionString = new string(' ', 0x100);
            return _ConvertApiVersionToString(apiVersion, ref apiVersionString);
        }
    }
}
