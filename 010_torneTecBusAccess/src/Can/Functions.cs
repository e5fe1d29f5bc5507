/*
 * Exposes the native CAN API exported by DsCANApi10.dll to managed code. Private StdCall externs
 * with trailing underscores take raw ints, uints and void pointers, and public static wrappers
 * cast enums to int and native int results back to ErrorCode. String inputs are copied into
 * unmanaged ANSI memory that is freed right after the call. String outputs come from passing a
 * space-filled placeholder of fixed length as the native buffer and reading that buffer back.
 * Array reads ask for a count first, allocate a managed array of that size, then call again to
 * fill it; the wrappers keep no state between calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace torneTec.BusAccess.Can
{
   public static partial class Functions
   {
      #region Definitions

      /// <summary>
      /// Equals uint.MaxValue, with all 32 bits set.
      /// </summary>
      public const uint InvalidHandle = 0xFFFFFFFF;

      #endregion Definitions

      #region External API calls

      /// <summary>
      /// SuppressUnmanagedCodeSecurity skips the runtime's unmanaged-code permission stack walk on
      /// each call; every import below uses StdCall and maps a private trailing-underscore name to
      /// the export named in EntryPoint.
      /// </summary>
      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetErrorText", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetErrorText_(int ErrorCode, void* ErrorText);

      /// <summary>
      /// Mode receives the ChannelOutputMode value that the public SetChannelOutput wrapper casts
      /// to int.
      /// </summary>
      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "SetChannelOutput", CallingConvention = CallingConvention.StdCall)]
      private static extern int SetChannelOutput_(uint IfHandle, int Mode);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetSerialNumber", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetSerialNumber_(uint ifHandle, void* serialNum);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "FunctionSupported", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int FunctionSupported_(uint IfHandle, void* func, void* supported);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetReceiveQueueLevel", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetReceiveQueueLevel_(uint ifHandle, void* level);

      /// <summary>
      /// The bool return is marshalled from a 4-byte Win32 BOOL, so any nonzero native value
      /// becomes true.
      /// </summary>
      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "IsUserIDSupported", CallingConvention = CallingConvention.StdCall)]
      private static extern bool IsUserIDSupported_(int InterfaceType);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetInterfaceType", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetInterfaceType_(void* InterfaceName, void* Status, void* CardIndex);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "SetAcceptance", CallingConvention = CallingConvention.StdCall)]
      private static extern int SetAcceptance_(uint ifHandle, uint codeStd, uint maskStd, uint codeXtd, uint maskXtd);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "SetUserStringByIdSn", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int SetUserStringByIdSn_(int InterfaceType, uint SerialNumber, void* UserString);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetBusState", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetBusState_(uint ifHandle, void* State);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "SetUserString", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int SetUserString_(uint IfHandle, void* UserString);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "SetBaudrate", CallingConvention = CallingConvention.StdCall)]
      private static extern int SetBaudrate_(uint ifHandle, int Baudrate);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "TransmitMessage", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int TransmitMessage_(uint ifHandle, void* Msg, void* flags);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "SetBitTimingParameters", CallingConvention = CallingConvention.StdCall)]
      private static extern int SetBitTimingParameters_(uint ifHandle, byte Prescaler, byte SyncJumpWidth, byte TimeSeg1, byte TimeSeg2, byte Samples, uint reserved);

      /// <summary>
      /// Returns a pointer to a native ANSI string instead of an error code; GetBusType copies it
      /// into a managed string.
      /// </summary>
      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetBusType", CallingConvention = CallingConvention.StdCall)]
      private static extern IntPtr GetBusType_(int InterfaceType);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "InitInterface", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int InitInterface_(uint ifHandle, byte channelNumber, uint reserved, void* reserved2);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "ActivateChannel", CallingConvention = CallingConvention.StdCall)]
      private static extern int ActivateChannel_(uint ifHandle);

      /// <summary>
      /// The bool argument is marshalled as a 4-byte BOOL, 1 for true and 0 for false.
      /// </summary>
      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "SetTransmitAcknowledge", CallingConvention = CallingConvention.StdCall)]
      private static extern int SetTransmitAcknowledge_(uint ifHandle, bool txAck);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "SetBusTimingRegister", CallingConvention = CallingConvention.StdCall)]
      private static extern int SetBusTimingRegister_(uint ifHandle, byte btr0, byte btr1);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetCurrentBaudrate", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetCurrentBaudrate_(uint IfHandle, void* Baudrate);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetApiErrorCode", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetApiErrorCode_(uint ifHandle, void* ApiErrorCode);

      /// <summary>
      /// Like GetBusType_, this returns a string pointer rather than an ErrorCode value.
      /// </summary>
      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetInterfaceName", CallingConvention = CallingConvention.StdCall)]
      private static extern IntPtr GetInterfaceName_(int InterfaceType);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "ResetTargetTime", CallingConvention = CallingConvention.StdCall)]
      private static extern int ResetTargetTime_(uint ifHandle);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "RegisterInterface", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int RegisterInterface_(int InterfaceType, byte ChannelNumber, byte reserved, void* reserved2);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetTargetTime", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetTargetTime_(uint ifHandle, void* Ticks);

      /// <summary>
      /// Both arguments are raw pointers: the first to the message storage, the second to a message
      /// count.
      /// </summary>
      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "ReadReceiveQueue", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int ReadReceiveQueue_(uint ifHandle, void* receiveListRef, void* messageCountRef);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "DeactivateChannel", CallingConvention = CallingConvention.StdCall)]
      private static extern int DeactivateChannel_(uint ifHandle);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetSupportedVendors", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetSupportedVendors_(void* vendorCount, void* vendorMask);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "ConvertBTR2BaudrateInfo", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int ConvertBTR2BaudrateInfo_(byte btr0, byte btr1, void* baudRateInfo);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "FlushTransmitQueue", CallingConvention = CallingConvention.StdCall)]
      private static extern int FlushTransmitQueue_(uint ifHandle);

      /// <summary>
      /// GetAvailableChannels(out) calls the ref-count overload on top of this twice, first with a
      /// null array to learn the count and then with the array to fill.
      /// </summary>
      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetAvailableChannels", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetAvailableChannels_(void* count, void* channels);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetUserString", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetUserString_(uint ifHandle, void* UserString);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "UnRegisterInterface", CallingConvention = CallingConvention.StdCall)]
      private static extern int UnRegisterInterface_(uint ifHandle);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetApiErrorText", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetApiErrorText_(uint ifHandle, uint reserved, void* apiErrorText);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "FlushReceiveQueue", CallingConvention = CallingConvention.StdCall)]
      private static extern int FlushReceiveQueue_(uint ifHandle);

      /// <summary>
      /// Another string-pointer return, read by GetVendorName in the same way as GetBusType.
      /// </summary>
      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetVendorName", CallingConvention = CallingConvention.StdCall)]
      private static extern IntPtr GetVendorName_(int interfaceType);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "SetEventNotification", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int SetEventNotification_(uint ifHandle, void* eventHandle, uint reserved);

      [SuppressUnmanagedCodeSecurity]
      [DllImport("DsCANApi10.dll", EntryPoint = "GetInterfaceCardIndex", CallingConvention = CallingConvention.StdCall)]
      unsafe private static extern int GetInterfaceCardIndex_(int interfaceType, uint serialNum, byte busChannel, void* interfaceCardIndex);

      #endregion External API calls

      #region SharpDX wrapper implementations
      /// <summary>
      /// This hand-written wrapper function converts the output-included string 
      /// argument from an unsigned byte type to a system string type
      /// </summary>
      /// <param name="errorCode">The error code from torneTec CAN API</param>
      /// <param name="errorText">A buffer to get a formatted error message</param>
      /// <returns>Value of type torneTec.BusAccess.Can.ErrorCode</returns>
      private unsafe static ErrorCode _GetErrorText(ErrorCode errorCode, ref string errorText)
      {
         // Copies the placeholder into unmanaged ANSI memory, and the native call writes the error
         // text over that buffer, so the buffer size follows the placeholder's length (1024 spaces
         // when called from GetErrorText).
         IntPtr errorTextPtr = SharpDX.Utilities.StringToHGlobalAnsi(errorText);
         ErrorCode ret = (ErrorCode)GetErrorText_((int)errorCode, (void*)errorTextPtr);
         // Reads at most errorText.Length characters back from the same buffer, replacing the
         // placeholder with the native result.
         errorText = SharpDX.Utilities.PtrToStringAnsi(errorTextPtr, errorText.Length);
         // The buffer is freed only after the text has been copied out; freeing it earlier would
         // make the read touch released memory.
         Marshal.FreeHGlobal(errorTextPtr);
         // The native int is cast straight to ErrorCode, so a code with no matching enum member
         // still reaches the caller as its numeric value.
         return ret;
      }
      /// <summary>
      /// Like the thin wrappers below, this casts its enum argument to int and the native int
      /// result to ErrorCode, with no check of the handle or arguments.
      /// </summary>
      public static ErrorCode SetChannelOutput(uint ifHandle, ChannelOutputMode mode)
      {
         return (ErrorCode)SetChannelOutput_(ifHandle, (int)mode);
      }

      public static bool IsUserIDSupported(InterfaceType interfaceType)
      {
         // There is no ErrorCode here; the caller sees only the bool.
         return IsUserIDSupported_((int)interfaceType);
      }

      public static ErrorCode SetAcceptance(uint ifHandle, uint codeStd, uint maskStd, uint codeXtd, uint maskXtd)
      {
         // Standard and extended identifiers each get their own code and mask pair, forwarded
         // unchanged.
         return (ErrorCode)SetAcceptance_(ifHandle, codeStd, maskStd, codeXtd, maskXtd);
      }

      public unsafe static ErrorCode SetUserStringByIdSn(InterfaceType interfaceType, uint serialNumber, string userString)
      {
         // The user string lives in unmanaged ANSI memory only for the duration of the call; its
         // length is not checked against MaxUserStringLength here.
         IntPtr userStringPtr = SharpDX.Utilities.StringToHGlobalAnsi(userString);
         ErrorCode ret = (ErrorCode)SetUserStringByIdSn_((int)interfaceType, serialNumber, (void*)userStringPtr);
         Marshal.FreeHGlobal(userStringPtr);
         return ret;
      }

      public unsafe static ErrorCode SetUserString(uint ifHandle, string userString)
      {
         // Same copy-call-free sequence as SetUserStringByIdSn, addressed by handle instead of by
         // interface type and serial number.
         IntPtr userStringPtr = SharpDX.Utilities.StringToHGlobalAnsi(userString);
         ErrorCode ret = (ErrorCode)SetUserString_(ifHandle, (void*)userStringPtr);
         Marshal.FreeHGlobal(userStringPtr);
         return ret;
      }

      public static ErrorCode SetBaudrate(uint ifHandle, Baudrate baudRate)
      {
         // The native side receives the underlying integer value of the Baudrate enum.
         return (ErrorCode)SetBaudrate_(ifHandle, (int)baudRate);
      }

      public static ErrorCode SetBitTimingParameters(uint ifHandle, byte prescaler, byte syncJumpWidth, byte timeSeg1, byte timeSeg2, byte samples, uint reserved)
      {
         // All timing bytes, including reserved, go through unchanged; no range check is made in
         // managed code.
         return (ErrorCode)SetBitTimingParameters_(ifHandle, prescaler, syncJumpWidth, timeSeg1, timeSeg2, samples, reserved);
      }

      public static string GetBusType(InterfaceType interfaceType)
      {
         // Marshal.PtrToStringAnsi copies the native string into a managed one and returns null
         // when the pointer is zero; the native pointer is not freed here.
         return Marshal.PtrToStringAnsi(GetBusType_((int)interfaceType));
      }

      public static ErrorCode ActivateChannel(uint ifHandle)
      {
         return (ErrorCode)ActivateChannel_(ifHandle);
      }

      public static ErrorCode SetTransmitAcknowledge(uint ifHandle, bool txAck)
      {
         return (ErrorCode)SetTransmitAcknowledge_(ifHandle, txAck);
      }

      public static ErrorCode SetBusTimingRegister(uint ifHandle, byte btr0, byte btr1)
      {
         return (ErrorCode)SetBusTimingRegister_(ifHandle, btr0, btr1);
      }

      public static string GetInterfaceName(InterfaceType interfaceType)
      {
         // Same copy as GetBusType: null on a zero pointer, native memory left untouched.
         return Marshal.PtrToStringAnsi(GetInterfaceName_((int)interfaceType));
      }

      public static ErrorCode ResetTargetTime(uint ifHandle)
      {
         return (ErrorCode)ResetTargetTime_(ifHandle);
      }

      public static ErrorCode DeactivateChannel(uint ifHandle)
      {
         return (ErrorCode)DeactivateChannel_(ifHandle);
      }

      public static ErrorCode FlushTransmitQueue(uint ifHandle)
      {
         return (ErrorCode)FlushTransmitQueue_(ifHandle);
      }

      /// <summary>
      /// This hand-written wrapper function converts the output-included string 
      /// argument from an unsigned byte type to a system string type
      /// </summary>
      /// <param name="ifHandle">The interface handle</param>
      /// <param name="userString">User string</param>
      /// <returns>Value of type torneTec.BusAccess.Can.ErrorCode</returns>
      private unsafe static ErrorCode _GetUserString(uint ifHandle, ref string userString)
      {
         // Same placeholder round trip as _GetErrorText; the buffer size follows the 124-space
         // string built by GetUserString.
         IntPtr userStringPtr = SharpDX.Utilities.StringToHGlobalAnsi(userString);
         ErrorCode ret = (ErrorCode)GetUserString_(ifHandle, (void*)userStringPtr);
         // At most userString.Length characters are read back, so the result never exceeds the
         // placeholder length.
         userString = SharpDX.Utilities.PtrToStringAnsi(userStringPtr, userString.Length);
         Marshal.FreeHGlobal(userStringPtr);
         return ret;
      }

      public static ErrorCode UnRegisterInterface(uint ifHandle)
      {
         return (ErrorCode)UnRegisterInterface_(ifHandle);
      }

      /// <summary>
      /// This hand-written wrapper function converts the output-included string 
      /// argument from an unsigned byte type to a system string type
      /// </summary>
      /// <param name="ifHandle">The interface handle</param>
      /// <param name="reserved">The error code</param>
      /// <param name="errorText">A buffer to get a formatted error message</param>
      /// <returns>Value of type torneTec.BusAccess.Can.ErrorCode</returns>
      private unsafe static ErrorCode _GetApiErrorText(uint ifHandle, uint reserved, ref string errorText)
      {
         // The reserved parameter is forwarded as the second native argument; GetApiErrorText
         // passes its ulApiErrorCode in this slot.
         IntPtr errorTextPtr = SharpDX.Utilities.StringToHGlobalAnsi(errorText);
         ErrorCode ret = (ErrorCode)GetApiErrorText_(ifHandle, reserved, (void*)errorTextPtr);
         // Replaces the 1024-space placeholder with at most that many characters of native error
         // text.
         errorText = SharpDX.Utilities.PtrToStringAnsi(errorTextPtr, errorText.Length);
         // Freed after the copy-out, as in _GetErrorText.
         Marshal.FreeHGlobal(errorTextPtr);
         return ret;
      }

      public static ErrorCode FlushReceiveQueue(uint ifHandle)
      {
         return (ErrorCode)FlushReceiveQueue_(ifHandle);
      }

      public static string GetVendorName(InterfaceType interfaceType)
      {
         // Same copy as GetBusType: null on a zero pointer, native memory left untouched.
         return Marshal.PtrToStringAnsi(GetVendorName_((int)interfaceType));
      }

      /// <summary>
      /// This hand-written wrapper function reads received messages
      /// </summary>
      /// <param name="ulIfHandle">The interface handle</param>
      /// <param name="receiveListRef">Pointer to an array of received messages</param>
      /// <param name="maxMessageCount">Maximum number of messages which can be received</param>
      /// <returns>Value of type torneTec.BusAccess.Can.ErrorCode</returns>
      public static unsafe ErrorCode ReadReceiveQueue(uint ulIfHandle, out CanMsg[] receiveListRef, uint maxMessageCount = Constants.MaxNumReceiveMsg)
      {
         uint ulMessageCount;
         // Asks for the current queue level before allocating, so the array is sized to what is
         // waiting rather than to the maximum.
         ErrorCode ret = GetReceiveQueueLevel(ulIfHandle, out ulMessageCount);
         if (ErrorCode.NoError != ret)
         {
            // On failure the out array is null, not empty, so callers must check the ErrorCode
            // before touching it.
            receiveListRef = null;
            return ret;
         }
         // Caps the level at maxMessageCount: a level of 40000 with the default limit of 32768
         // gives 32768, and a level of 12 gives 12.
         ulMessageCount = Math.Max(0u, Math.Min(ulMessageCount, maxMessageCount));
         // The array is allocated once and never resized, so its length is the capped level; any
         // count the read overload writes back through ref stays in this local.
         receiveListRef = new CanMsg[ulMessageCount];
         // An empty queue returns NoError with a zero-length array and skips the native read
         // entirely.
         if (0 < ulMessageCount)
         {
            // Hands the preallocated array and the capped count to the overload that takes them by
            // reference, and returns its ErrorCode.
            return ReadReceiveQueue(ulIfHandle, receiveListRef, ref ulMessageCount);
         }
         else
         {
            return ErrorCode.NoError;
         }
      }

      /// <summary>
      /// This hand-written wrapper function converts the output-included string 
      /// argument from an unsigned byte type to a system string type
      /// </summary>
      /// <param name="terrcoErrorCode">The error code from torneTec CAN API</param>
      /// <param name="cErrorTextRef">A buffer to get a formatted error message</param>
      /// <returns>Value of type torneTec.BusAccess.Can.ErrorCode</returns>
      public static ErrorCode GetErrorText(ErrorCode terrcoErrorCode, out string cErrorTextRef)
      {
         // Placeholder sized to MaxErrorStringLength, so the unmanaged buffer holds the longest error text.
         cErrorTextRef = new String(' ', Constants.MaxErrorStringLength);
         // The private helper does the unmanaged round trip and overwrites cErrorTextRef with the
         // text read back.
         return _GetErrorText(terrcoErrorCode, ref cErrorTextRef);
      }

      /// <summary>
      /// This hand-written wrapper function converts the output-included string 
      /// argument from an unsigned byte type to a system string type
      /// </summary>
      /// <param name="ulIfHandle">The interface handle</param>
      /// <param name="cUserStringRef">User string</param>
      /// <returns>Value of type torneTec.BusAccess.Can.ErrorCode</returns>
      public static ErrorCode GetUserString(uint ulIfHandle, out string cUserStringRef)
      {
         // The 124-space placeholder sizes the unmanaged buffer the native call fills; the string
         // read back is at most 124 characters long.
         cUserStringRef = new String(' ', Constants.MaxUserStringLength);
         // The ref parameter lets the helper replace the placeholder with the native user string.
         return _GetUserString(ulIfHandle, ref cUserStringRef);
      }

      /// <summary>
      /// This hand-written wrapper function converts the output-included string 
      /// argument from an unsigned byte type to a system string type
      /// </summary>
      /// <param name="ulIfHandle">The interface handle</param>
      /// <param name="ulApiErrorCode">The error code</param>
      /// <param name="cErrorTextRef">A buffer to get a formatted error message</param>
      /// <returns>Value of type torneTec.BusAccess.Can.ErrorCode</returns>
      public static ErrorCode GetApiErrorText(uint ulIfHandle, uint ulApiErrorCode, out string cErrorTextRef)
      {
         // Placeholder sized to MaxErrorStringLength, so the unmanaged buffer holds the longest API error text.
         cErrorTextRef = new String(' ', Constants.MaxErrorStringLength);
         // The API error code travels in the helper's reserved slot; the helper overwrites the
         // placeholder with the native text.
         return _GetApiErrorText(ulIfHandle, ulApiErrorCode, ref cErrorTextRef);
      }
    
      /// <summary>
      /// This hand-written wrapper function reads the available channels
      /// </summary>
      /// <param name="channels">Array of the available channels</param>
      /// <returns>Value of type torneTec.BusAccess.Can.ErrorCode</returns>
      public static unsafe ErrorCode GetAvailableChannels(out AvailableChannel[] channels)
      {
         // Starts at zero so that the first call, given a null array, only reports how many
         // channels exist.
         uint channelCount = 0;
         ErrorCode ret = GetAvailableChannels(ref channelCount, null);
         if (ErrorCode.NoError != ret)
         {
            // As in ReadReceiveQueue, an error leaves the out array null.
            channels = null;
            return ret;
         }
         channelCount = Math.Max(0u, channelCount);
         // Sized from the first call's count; the array keeps that length even if the second call
         // sees a different number of channels.
         channels = new AvailableChannel[channelCount];
         // With no channels the second native call is skipped, and NoError is returned with an
         // empty array.
         if (0 < channelCount)
         {
            // The second step of the two-call sequence passes the same count, now with the array
            // to fill.
            return GetAvailableChannels(ref channelCount, channels);
         }
         else
         {
            return ErrorCode.NoError;
         }
      }
      #endregion SharpDX wrapper implementations
   }
}
