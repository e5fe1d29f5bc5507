/*
 * Wraps native CAN interface calls. Each public method pins its managed out or ref arguments and
 * arrays with fixed, hands the raw pointers to the matching underscore-suffixed native entry
 * point, and casts the returned int to ErrorCode, or to a uint handle for RegisterInterface.
 * Methods that fill arrays first clamp the requested count to the array length, so native code is
 * never offered more room than exists. GetAvailableChannels copies native structs into managed
 * entries, and CanMsg.Data copies the fixed message buffer to and from a managed array.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.BusAccess.Can
{
   public static partial class Functions
   {
      #region SharpDX wrapper implementations (marshalling half)

      public unsafe static ErrorCode GetReceiveQueueLevel(uint ifHandle, out uint level)
      {
         fixed (void* level_ = &level)
         {
            return (ErrorCode)GetReceiveQueueLevel_(ifHandle, level_);
         }
      }

      /// <summary>
      /// Reads up to messageCountRef messages into receiveListRef; on return messageCountRef holds
      /// the number read.
      /// </summary>
      public unsafe static ErrorCode ReadReceiveQueue(uint ifHandle, CanMsg[] receiveListRef, ref uint messageCountRef)
      {
         // The count is clamped before pinning: asking for 50 messages with a 20-element array
         // tells native code 20, and on return the same variable holds how many were actually
         // read.
         messageCountRef = Math.Min(messageCountRef, (uint)receiveListRef.Length);
         // Pinning keeps the garbage collector from moving the array while native code writes into
         // it.
         fixed (void* receiveList_ = receiveListRef)
         fixed (void* messageCount_ = &messageCountRef)
         {
            return (ErrorCode)ReadReceiveQueue_(ifHandle, receiveList_, messageCount_);
         }
      }

      /// <summary>
      /// With channels null only the count is queried; otherwise up to count channels are read and
      /// count holds the number filled.
      /// </summary>
      public unsafe static ErrorCode GetAvailableChannels(ref uint count, AvailableChannel[] channels)
      {
         // With no array, native code gets a null list pointer and only writes the number of
         // available channels into count.
         if (channels == null)
         {
            fixed (void* count_ = &count)
               return (ErrorCode)GetAvailableChannels_(count_, null);
         }
         count = Math.Min(count, (uint)channels.Length);
         // The native buffer has as many entries as the managed array, so it is never smaller than
         // the clamped count.
         var channels__ = new AvailableChannel.__Native[channels.Length];
         ErrorCode ret;
         fixed (void* count_ = &count)
         fixed (AvailableChannel.__Native* channels_ = channels__)
         {
            ret = (ErrorCode)GetAvailableChannels_(count_, channels_);
            // Runs after the native call, when count holds the number filled, so entries past that
            // index keep their previous contents.
            for (int i = 0; i < count; i++)
            {
               AvailableChannel.__Native* native = &channels_[i];
               // The strings sit inline in the native struct, so they are read from the field's
               // address, bounded by the field's maximum length.
               channels[i].CanTypeName = SharpDX.Utilities.PtrToStringAnsi((IntPtr)(&native->CanTypeName), Constants.MaxCanTypeName);
               channels[i].IfType = native->IfType;
               channels[i].CardIndex = native->CardIndex;
               channels[i].ControllerIndex = native->ControllerIndex;
               channels[i].FwVersion = native->FwVersion;
               channels[i].HwVersion = native->HwVersion;
               channels[i].HwSerialNumber = native->HwSerialNumber;
               channels[i].UserString = SharpDX.Utilities.PtrToStringAnsi((IntPtr)(&native->UserString), Constants.MaxUserStringLength);
            }
         }
         // The native result is returned after the copy; the copy runs whatever that result is.
         return ret;
      }

      /// <summary>
      /// Returns the handle of the registered interface channel, or InvalidHandle.
      /// </summary>
      public unsafe static uint RegisterInterface(InterfaceType interfaceType, byte channelNumber, byte reserved, IntPtr reserved2)
      {
         // The result is a handle, not an ErrorCode, so failure shows as InvalidHandle.
         return (uint)RegisterInterface_((int)interfaceType, channelNumber, reserved, (void*)reserved2);
      }

      public unsafe static ErrorCode InitInterface(uint ifHandle, byte channelNumber, uint reserved, IntPtr reserved2)
      {
         return (ErrorCode)InitInterface_(ifHandle, channelNumber, reserved, (void*)reserved2);
      }

      /// <summary>
      /// flags receives the flags the message went onto the bus with.
      /// </summary>
      public unsafe static ErrorCode TransmitMessage(uint ifHandle, ref CanMsg msg, out MsgFlag flags)
      {
         fixed (void* msg_ = &msg)
         fixed (void* flags_ = &flags)
         {
            return (ErrorCode)TransmitMessage_(ifHandle, msg_, flags_);
         }
      }

      public unsafe static ErrorCode GetBusState(uint ifHandle, out BusStatus state)
      {
         fixed (void* state_ = &state)
         {
            return (ErrorCode)GetBusState_(ifHandle, state_);
         }
      }

      public unsafe static ErrorCode GetSupportedVendors(out uint vendorCount, out uint vendorMask)
      {
         fixed (void* vendorCount_ = &vendorCount)
         fixed (void* vendorMask_ = &vendorMask)
         {
            return (ErrorCode)GetSupportedVendors_(vendorCount_, vendorMask_);
         }
      }

      public unsafe static ErrorCode GetCurrentBaudrate(uint ifHandle, out Baudrate baudrate)
      {
         fixed (void* baudrate_ = &baudrate)
         {
            return (ErrorCode)GetCurrentBaudrate_(ifHandle, baudrate_);
         }
      }

      public unsafe static ErrorCode GetApiErrorCode(uint ifHandle, out uint apiErrorCode)
      {
         fixed (void* apiErrorCode_ = &apiErrorCode)
         {
            return (ErrorCode)GetApiErrorCode_(ifHandle, apiErrorCode_);
         }
      }

      #endregion SharpDX wrapper implementations (marshalling half)
   }

   public partial struct CanMsg
   {
      /// <summary>
      /// The data bytes of the message (Constants.MaxMsgLength bytes; Dlc tells how many count).
      /// </summary>
      public unsafe byte[] Data
      {
         get
         {
            // Each get returns a new copy, so changing the returned array leaves the message
            // untouched; assign through the setter instead.
            var data = new byte[Constants.MaxMsgLength];
            for (int i = 0; i < data.Length; i++)
               data[i] = _Data[i];
            return data;
         }
         set
         {
            // All MaxMsgLength bytes are written: a 3-byte value fills bytes 0 to 2 and zeroes the
            // rest, and bytes beyond the limit are dropped.
            for (int i = 0; i < Constants.MaxMsgLength; i++)
               _Data[i] = i < value.Length ? value[i] : (byte)0;
         }
      }
   }
}
