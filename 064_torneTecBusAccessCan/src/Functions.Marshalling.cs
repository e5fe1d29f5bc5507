using System;
using System.Runtime.InteropServices;

namespace torneTec.BusAccess.Can
{
    public static unsafe partial class Functions
    {
        public static ErrorCode GetSupportedVendorsCount(out uint vendorsCount)
        {
            fixed (void* vendorsCount_ = &vendorsCount)
            {
                return (ErrorCode)DSCAN_GetSupportedVendorsCount_(vendorsCount_);
            }
        }

        private static ErrorCode _GetVendorInformation(ref uint vendorsCount, VendorInfo[] vendorsArray)
        {
            var vendorsArray__ = new VendorInfo.__Native[vendorsArray.Length];
            ErrorCode errorCode;
            fixed (void* vendorsCount_ = &vendorsCount)
            fixed (void* vendorsArray_ = vendorsArray__)
                errorCode = (ErrorCode)DSCAN_GetVendorInformation_(vendorsCount_, vendorsArray_);
            for (int i = 0; i < vendorsCount && i < vendorsArray.Length; i++)
                vendorsArray[i].__MarshalFrom(ref vendorsArray__[i]);
            return errorCode;
        }

        private static ErrorCode _GetAvailableChannelsCount(
            out uint channelsCount,
            uint additionalSearchAttributesCount,
            ChannelsSearchAttribute[] additionalSearchAttributesArray)
        {
            fixed (void* channelsCount_ = &channelsCount)
            fixed (void* additionalSearchAttributesArray_ = additionalSearchAttributesArray)
            {
                return (ErrorCode)DSCAN_GetAvailableChannelsCount_(channelsCount_,
                                                                   additionalSearchAttributesCount,
                                                                   additionalSearchAttributesArray_);
            }
        }

        private static ErrorCode _GetAvailableChannels(
            ref uint channelsCount,
            ChannelInfo[] channelsArray,
            uint additionalSearchAttributesCount,
            ChannelsSearchAttribute[] additionalSearchAttributesArray)
        {
            var channelsArray__ = new ChannelInfo.__Native[channelsArray.Length];
            ErrorCode errorCode;
            fixed (void* channelsCount_ = &channelsCount)
            fixed (void* channelsArray_ = channelsArray__)
            fixed (void* additionalSearchAttributesArray_ = additionalSearchAttributesArray)
                errorCode = (ErrorCode)DSCAN_GetAvailableChannels_(channelsCount_,
                                                                   channelsArray_,
                                                                   additionalSearchAttributesCount,
                                                                   additionalSearchAttributesArray_);
            for (int i = 0; i < channelsCount && i < channelsArray.Length; i++)
                channelsArray[i].__MarshalFrom(ref channelsArray__[i]);
            return errorCode;
        }

        private static ErrorCode _IsChannelAvailable(
            string vendorName,
            string interfaceName,
            string interfaceSerialNumber,
            string channelIdentifier,
            out bool channelIsAvailable,
            uint additionalSearchAttributesCount,
            ChannelsSearchAttribute[] additionalSearchAttributesArray)
        {
            var vendorName_pString = SharpDX.Utilities.StringToHGlobalAnsi(vendorName);
            var interfaceName_pString = SharpDX.Utilities.StringToHGlobalAnsi(interfaceName);
            var interfaceSerialNumber_pString = SharpDX.Utilities.StringToHGlobalAnsi(interfaceSerialNumber);
            var channelIdentifier_pString = SharpDX.Utilities.StringToHGlobalAnsi(channelIdentifier);
            // The native flag is a 4-byte BOOL.
            int channelIsAvailable_ = 0;
            ErrorCode errorCode;
            fixed (void* additionalSearchAttributesArray_ = additionalSearchAttributesArray)
                errorCode = (ErrorCode)DSCAN_IsChannelAvailable_(vendorName_pString.ToPointer(),
                                                                 interfaceName_pString.ToPointer(),
                                                                 interfaceSerialNumber_pString.ToPointer(),
                                                                 channelIdentifier_pString.ToPointer(),
                                                                 &channelIsAvailable_,
                                                                 additionalSearchAttributesCount,
                                                                 additionalSearchAttributesArray_);
            Marshal.FreeHGlobal(vendorName_pString);
            Marshal.FreeHGlobal(interfaceName_pString);
            Marshal.FreeHGlobal(interfaceSerialNumber_pString);
            Marshal.FreeHGlobal(channelIdentifier_pString);
            channelIsAvailable = channelIsAvailable_ != 0;
            return errorCode;
        }

        public static ErrorCode RegisterChannel(
            string vendorName,
            string interfaceName,
            string interfaceSerialNumber,
            string channelIdentifier,
            out int channelHandle)
        {
            var vendorName_pString = SharpDX.Utilities.StringToHGlobalAnsi(vendorName);
            var interfaceName_pString = SharpDX.Utilities.StringToHGlobalAnsi(interfaceName);
            var interfaceSerialNumber_pString = SharpDX.Utilities.StringToHGlobalAnsi(interfaceSerialNumber);
            var channelIdentifier_pString = SharpDX.Utilities.StringToHGlobalAnsi(channelIdentifier);
            ErrorCode errorCode;
            fixed (void* channelHandle_ = &channelHandle)
                errorCode = (ErrorCode)DSCAN_RegisterChannel_(vendorName_pString.ToPointer(),
                                                              interfaceName_pString.ToPointer(),
                                                              interfaceSerialNumber_pString.ToPointer(),
                                                              channelIdentifier_pString.ToPointer(),
                                                              channelHandle_);
            Marshal.FreeHGlobal(vendorName_pString);
            Marshal.FreeHGlobal(interfaceName_pString);
            Marshal.FreeHGlobal(interfaceSerialNumber_pString);
            Marshal.FreeHGlobal(channelIdentifier_pString);
            return errorCode;
        }

        /// <summary>
        /// A baudrate of 0 takes the bit timing parameters instead.
        /// </summary>
        public static ErrorCode InitChannel(int channelHandle, int receiveQueueSize, uint baudrate, bool silentMode, BitTimingParameters? bitTimingParameters = null)
        {
            var bitTimingParameters_ = bitTimingParameters.GetValueOrDefault();
            return (ErrorCode)DSCAN_InitChannel_(channelHandle,
                                                 receiveQueueSize,
                                                 baudrate,
                                                 silentMode,
                                                 bitTimingParameters.HasValue ? &bitTimingParameters_ : null);
        }

        public static ErrorCode GetBusInfo(int channelHandle, out BusInfo busInfo)
        {
            fixed (void* busInfo_ = &busInfo)
            {
                return (ErrorCode)DSCAN_GetBusInfo_(channelHandle, busInfo_);
            }
        }

        public static ErrorCode GetChannelCapabilities(int channelHandle, out ChannelCapability channelCapabilities)
        {
            fixed (void* channelCapabilities_ = &channelCapabilities)
            {
                return (ErrorCode)DSCAN_GetChannelCapabilities_(channelHandle, channelCapabilities_);
            }
        }

        public static ErrorCode GetReceiveQueueLevel(int channelHandle, out uint receiveQueueLevel)
        {
            fixed (void* receiveQueueLevel_ = &receiveQueueLevel)
            {
                return (ErrorCode)DSCAN_GetReceiveQueueLevel_(channelHandle, receiveQueueLevel_);
            }
        }

        private static ErrorCode _ReadReceiveQueue(int channelHandle, ref uint canMessagesCount, CanMessage[] canMessagesArray)
        {
            var canMessagesArray__ = new CanMessage.__Native[canMessagesArray.Length];
            ErrorCode errorCode;
            fixed (void* canMessagesCount_ = &canMessagesCount)
            fixed (void* canMessagesArray_ = canMessagesArray__)
                errorCode = (ErrorCode)DSCAN_ReadReceiveQueue_(channelHandle, canMessagesCount_, canMessagesArray_);
            for (int i = 0; i < canMessagesCount && i < canMessagesArray.Length; i++)
                canMessagesArray[i].__MarshalFrom(ref canMessagesArray__[i]);
            return errorCode;
        }

        private static ErrorCode _ReadReceiveQueueAndDeactivateChannel(int channelHandle, ref uint canMessagesCount, CanMessage[] canMessagesArray)
        {
            var canMessagesArray__ = new CanMessage.__Native[canMessagesArray.Length];
            ErrorCode errorCode;
            fixed (void* canMessagesCount_ = &canMessagesCount)
            fixed (void* canMessagesArray_ = canMessagesArray__)
                errorCode = (ErrorCode)DSCAN_ReadReceiveQueueAndDeactivateChannel_(channelHandle, canMessagesCount_, canMessagesArray_);
            for (int i = 0; i < canMessagesCount && i < canMessagesArray.Length; i++)
                canMessagesArray[i].__MarshalFrom(ref canMessagesArray__[i]);
            return errorCode;
        }

        private static ErrorCode _TransmitMessages(int channelHandle, uint canMessagesCount, CanMessage[] canMessagesArray)
        {
            var canMessagesArray__ = new CanMessage.__Native[canMessagesArray.Length];
            for (int i = 0; i < canMessagesArray.Length; i++)
                canMessagesArray[i].__MarshalTo(ref canMessagesArray__[i]);
            fixed (void* canMessagesArray_ = canMessagesArray__)
            {
                return (ErrorCode)DSCAN_TransmitMessages_(channelHandle, canMessagesCount, canMessagesArray_);
            }
        }

        private static ErrorCode _GetLastVendorSpecificError(int channelHandle, out int vendorErrorCode, ref string vendorErrorText)
        {
            var vendorErrorText_pString = SharpDX.Utilities.StringToHGlobalAnsi(vendorErrorText);
            ErrorCode errorCode;
            fixed (void* vendorErrorCode_ = &vendorErrorCode)
                errorCode = (ErrorCode)DSCAN_GetLastVendorSpecificError_(channelHandle, vendorErrorCode_, vendorErrorText_pString.ToPointer());
            vendorErrorText = SharpDX.Utilities.PtrToStringAnsi(vendorErrorText_pString, vendorErrorText.Length);
            Marshal.FreeHGlobal(vendorErrorText_pString);
            return errorCode;
        }

        private static ErrorCode _CalculateAcceptanceFilter(uint[] canIdentifiersArray,
                                                            uint canIdentifiersCount,
                                                            IdentifierType canIdentifiersType,
                                                            out uint code,
                                                            out uint mask)
        {
            fixed (void* canIdentifiersArray_ = canIdentifiersArray)
            fixed (void* code_ = &code)
            fixed (void* mask_ = &mask)
            {
                return (ErrorCode)DSCAN_CalculateAcceptanceFilter_(canIdentifiersArray_,
                                                                   canIdentifiersCount,
                                                                   (int)canIdentifiersType,
                                                                   code_,
                                                                   mask_);
            }
        }

        private static ErrorCode _EncodeBusStatistics(byte[] dataBytes, out BusStatistics busStatistics)
        {
            fixed (void* dataBytes_ = dataBytes)
            fixed (void* busStatistics_ = &busStatistics)
            {
                return (ErrorCode)DSCAN_EncodeBusStatistics_(dataBytes_, busStatistics_);
            }
        }
    }
}
