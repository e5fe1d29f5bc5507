using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using SharpDX;

namespace torneTec.BusAccess.Ethernet
{
	/// <summary>
    /// Specifies the torneTec GmbH Ethernet bus access API library's entry point methods to perform interface operations and other functions.
    /// </summary>
    public static partial class Functions
    {
        /// <summary>
        /// Removes all pending frames from receive queue of the interface interfaceHandle.
        /// </summary>
        /// <remarks>
		/// This method can be called only while the interface is active.
		/// </remarks><seealso cref="torneTec.BusAccess.Ethernet.Functions.GetInterfaceBufferSize"/>
        /// <seealso cref="torneTec.BusAccess.Ethernet.Functions.ReadFrames()"/>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        public static ErrorCode FlushReceiveQueue(int interfaceHandle)
        {
            return (ErrorCode)DSETH_FlushReceiveQueue_(interfaceHandle);
        }

		/// <summary>
        /// Sets the receive filter for interface interfaceHandle to the specified filter expression
        /// </summary>
        /// <remarks>
        /// The filter expression must be an ANSI-string, that may not be longer than the defined maximum length.<seealso cref="torneTec.BusAccess.Ethernet.Constants.MaxFilterLength"/>
        /// </remarks>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        public static unsafe ErrorCode SetFilter(int interfaceHandle /* IN */, string filter /* IN */)
		{
			IntPtr pfilter = Utilities.StringToHGlobalAnsi(filter);

			// The filter text is copied into unmanaged memory only for the duration of this call.
			// The native side must not keep the pointer, because it is freed straight after the
			// call returns.
			ErrorCode retVal = (ErrorCode)DSETH_SetFilter_(interfaceHandle, (void*)pfilter);
			Marshal.FreeHGlobal(pfilter);

			return retVal;
        }

		private static unsafe ErrorCode _GetInterfaceInformation(int interfaceHandle /* IN */, ref string accessProviderName /* OUT */, ref string interfaceName /* OUT */, ref string interfaceSerialNumber /* OUT */, ref string interfaceIdentifier /* OUT */)
		{
			// Each output is passed as an unmanaged copy of the incoming string. The caller's
			// pre-filled text therefore sets how much room the native side gets. A shorter input
			// string means a smaller buffer for the native call to write into.
			IntPtr paccessProviderName = Utilities.StringToHGlobalAnsi(accessProviderName);
			IntPtr pinterfaceName = Utilities.StringToHGlobalAnsi(interfaceName);
			IntPtr pinterfaceSerialNumber = Utilities.StringToHGlobalAnsi(interfaceSerialNumber);
			IntPtr pinterfaceIdentifier = Utilities.StringToHGlobalAnsi(interfaceIdentifier);

			// The native call writes into the four unmanaged buffers in place. The results exist
			// only there until each one is read back below.
			ErrorCode retVal = (ErrorCode)DSETH_GetInterfaceInformation_(interfaceHandle, (void*)paccessProviderName, (void*)pinterfaceName, (void*)pinterfaceSerialNumber, (void*)pinterfaceIdentifier);

			//copy back to buffers:
			accessProviderName = Utilities.PtrToStringAnsi(paccessProviderName, Constants.MaxTextLength);
			// Each buffer is read back before it is freed. Swapping these two steps would read
			// from released memory.
			Marshal.FreeHGlobal(paccessProviderName);

			interfaceName = Utilities.PtrToStringAnsi(pinterfaceName, Constants.MaxTextLength);
			Marshal.FreeHGlobal(pinterfaceName);

			interfaceSerialNumber = Utilities.PtrToStringAnsi(pinterfaceSerialNumber, Constants.MaxTextLength);
			Marshal.FreeHGlobal(pinterfaceSerialNumber);
	
			interfaceIdentifier = Utilities.PtrToStringAnsi(pinterfaceIdentifier, Constants.MaxTextLength);
			Marshal.FreeHGlobal(pinterfaceIdentifier);

			return retVal;
		}

		/// <summary>
        /// Removes all pending frames from transmit queue of the interface interfaceHandle.
        /// </summary>
        /// <remarks>
        /// This method can only be called while the interface is active.
		/// </remarks>
        /// <seealso cref="torneTec.BusAccess.Ethernet.Functions.GetInterfaceBufferSize"/>
        /// <seealso cref="torneTec.BusAccess.Ethernet.Functions.TransmitFrames()"/>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        public static ErrorCode FlushTransmitQueue(int interfaceHandle)
        {
            return (ErrorCode)DSETH_FlushTransmitQueue_(interfaceHandle);
		}

		/// <summary>
		/// Activates the interface interfaceHandle.
		/// </summary>
        /// <remarks>
		/// Data transmission methods can only be called if the interface is active, see <see cref="torneTec.BusAccess.Ethernet.Functions.ActivateInterface"/>.
		/// <para>This method can only be called if the interface has been initialized successfully, <see cref="torneTec.BusAccess.Ethernet.Functions.InitInterface"/>.</para>
		/// </remarks>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
         public static ErrorCode ActivateInterface(int interfaceHandle)
        {
            return (ErrorCode)DSETH_ActivateInterface_(interfaceHandle);
        }

		/// <summary>
        /// Deactivates the interface interfaceHandle.
        /// </summary>
        /// <remarks>
		/// Load library removed all interface specific objects in the handle tree.
		/// This includes the respective interface objects and all interface related settings, i.e. receive filters.
		/// After that, the interface handle is no longer valid and is processed as any other already unregistered handle.
		/// This method automatically flushes all transmit queues of the interface.
		/// </remarks>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        public static ErrorCode DeactivateInterface(int interfaceHandle)
        {
            return (ErrorCode)DSETH_DeactivateInterface_(interfaceHandle);
		}

		/// <summary>
        /// Prepares interface interfaceHandle, after it has been registered with <see cref="torneTec.BusAccess.Ethernet.Functions.RegisterInterface"/>.
        /// </summary>
        /// <remarks>
        /// This method can only be called while the interface is unregistered.
		/// </remarks>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        public static ErrorCode InitInterface(int interfaceHandle)
        {
            return (ErrorCode)DSETH_InitInterface_(interfaceHandle);
        }

		private static unsafe ErrorCode _GetErrorText(ErrorCode errorCode /* IN */, ref string errorText /* OUT */)
		{
			// The incoming errorText sets the size of the unmanaged buffer the native call writes
			// into. GetErrorText pre-fills it with MaxTextLength spaces for that reason.
			IntPtr perrorText = Utilities.StringToHGlobalAnsi(errorText);

			ErrorCode retVal = (ErrorCode)DSETH_GetErrorText_((int)errorCode, (void*)perrorText);

			//copy back to buffer:
			errorText = Utilities.PtrToStringAnsi(perrorText, Constants.MaxTextLength);
			// The text is read back before the buffer is freed. Reading it after the free would
			// use released memory.
			Marshal.FreeHGlobal(perrorText);

			return retVal;
        }

		/// <summary>
        /// Unregisters to the library torneTec GmbH Ethernet bus access API that refers the interface interfaceHandle.
        /// </summary>
        /// <remarks>
        /// This method automatically calls <see cref="torneTec.BusAccess.Ethernet.Functions.DeactivateInterface"/>, if the interface is still activated.
        /// <para>That means it also flushes all transmit queues of the interface.</para>
		/// </remarks>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        public static ErrorCode UnregisterInterface(int interfaceHandle)
        {
            return (ErrorCode)DSETH_UnregisterInterface_(interfaceHandle);
		}

		/// <summary>
		/// Retrieves all supported access providers.
		/// </summary>
		/// <remarks>
		/// The return value is an error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.
		/// <para>The method copies a list of all supported access provider descriptors, as an array of <see cref="torneTec.BusAccess.Ethernet.AccessProviderInfo"/> objects.</para>
		/// </remarks>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static ErrorCode GetAccessProviders(out AccessProviderInfo[] accessProvidersArray /* OUT */)
		{
			// The query runs in two steps: the count first, then the list. The outputs start
			// empty, so any failure or a zero count leaves the caller with an empty array rather
			// than null.
			uint accessProvidersCount = 0;
			accessProvidersArray = new AccessProviderInfo[0];
			
			// Get the count of supported access providers
			ErrorCode retVal = GetAccessProvidersCount(out accessProvidersCount);
			// The second native call is skipped when counting fails or finds nothing. In that case
			// the count call's error code is what gets returned.
			if(retVal == ErrorCode.NoError && 0 < accessProvidersCount)
			{
				AccessProviderInfo[] localAccessProvidersArray = new AccessProviderInfo[accessProvidersCount];

				//Get the supported access providers
				retVal = _GetAccessProviders(ref accessProvidersCount, localAccessProvidersArray);				
				if(retVal == ErrorCode.NoError && 0 < accessProvidersCount)
				{
					accessProvidersArray = new AccessProviderInfo[accessProvidersCount];
					// Only the entries the native call reported are copied, so unused trailing
					// slots never reach the caller.
					Array.Copy(localAccessProvidersArray, accessProvidersArray, accessProvidersCount);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Returns the number of network interfaces.
		/// </summary>
		/// <remarks>
		/// This method copies the number of network interfaces found by all supported access providers.
		/// This method is equal to <see cref="torneTec.BusAccess.Ethernet.Functions.GetAvailableInterfacesCount"/> with parameter additionalSearchAttributesCount = 0.
		/// </remarks>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static ErrorCode GetAvailableInterfacesCount(out uint interfacesCount /* OUT */, InterfacesSearchAttribute[] additionalSearchAttributesArray = null /* optional IN = 0 */)
		{
			// A null attribute array is sent as count 0. This lets callers leave out the optional
			// search attributes.
			uint additionalSearchAttributesCount = (uint)(additionalSearchAttributesArray != null ? additionalSearchAttributesArray.Length : 0);
			return _GetAvailableInterfacesCount(out interfacesCount, additionalSearchAttributesCount, additionalSearchAttributesArray);
		}

		/// <summary>
		/// Returns an array of the available network interfaces, found by all supported access providers.
		/// </summary>
		/// <remarks>
		/// All supported access providers search for available interfaces and list them within one list.
		/// The method copies the list of available interfaces as an array of <see cref="torneTec.BusAccess.Ethernet.InterfaceInfo"/> objects.
		/// This method is equal to <see cref="torneTec.BusAccess.Ethernet.Functions.GetAvailableInterfaces"/> with parameter additionalSearchAttributesCount = 0.
		/// </remarks>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static ErrorCode GetAvailableInterfaces(out InterfaceInfo[] interfacesArray /* OUT */, InterfacesSearchAttribute[] additionalSearchAttributesArray = null /* optional IN = 0 */)
		{
			uint interfacesCount = 0;
			interfacesArray = new InterfaceInfo[0];
			
			// Get the count of available interfaces
			ErrorCode retVal = GetAvailableInterfacesCount(out interfacesCount, additionalSearchAttributesArray);
			if(retVal == ErrorCode.NoError && 0 < interfacesCount)
			{
				InterfaceInfo[] localInterfacesArray = new InterfaceInfo[interfacesCount];
				// The count is recomputed here because the native list call needs it alongside the
				// array. It must match the array length or be 0 for null.
				uint additionalSearchAttributesCount = (uint)(additionalSearchAttributesArray != null ? additionalSearchAttributesArray.Length : 0);

				//Get the available interfaces
				retVal = _GetAvailableInterfaces(ref interfacesCount, localInterfacesArray, additionalSearchAttributesCount, additionalSearchAttributesArray);

				// The list can shrink between the count and the list calls. The count returned by
				// the list call decides the result size, not the first count.
				if(retVal == ErrorCode.NoError && 0 < interfacesCount)
				{
					interfacesArray = new InterfaceInfo[interfacesCount];
					// If the list call fails, the output stays the empty array set at the start,
					// not a partly filled one.
					Array.Copy(localInterfacesArray, interfacesArray, interfacesCount);
				}
			}

			return retVal;
        }
		
		/// <summary>
        /// Checks if an interface matching the provided attributes is available at the moment.
        /// </summary>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        public static ErrorCode IsInterfaceAvailable(string vendorName /* IN */, string interfaceName /* IN */, string interfaceSerialNumber /* IN */, string channelIdentifier /* IN */, out bool channelIsAvailable /* OUT */, InterfacesSearchAttribute[] additionalSearchAttributesArray = null /* optional IN = 0 */)
		{
			// A null attribute array becomes count 0, in the same way as in
			// GetAvailableInterfacesCount.
			uint additionalSearchAttributesCount  = (uint)(additionalSearchAttributesArray != null ? additionalSearchAttributesArray.Length : 0);
			return _IsInterfaceAvailable(vendorName, interfaceName, interfaceSerialNumber, channelIdentifier, out channelIsAvailable, additionalSearchAttributesCount, additionalSearchAttributesArray);
		}

		/// <summary>
        /// Copies information about the network interface interfaceHandle.
        /// </summary>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        public static ErrorCode GetInterfaceInformation(int interfaceHandle /* IN */, out string accessProviderName /* OUT */, out string interfaceName /* OUT */, out string interfaceSerialNumber /* OUT */, out string interfaceIdentifier /* OUT */)
		{
			// Each output is pre-filled with MaxTextLength spaces, which is 2048 characters. This
			// gives the native call a buffer of that size to write into. The spaces are
			// placeholders only; they are replaced by the text read back.
			accessProviderName = new string(' ',Constants.MaxTextLength);
			interfaceName = new string(' ',Constants.MaxTextLength);
			interfaceSerialNumber = new string(' ',Constants.MaxTextLength);
			interfaceIdentifier = new string(' ',Constants.MaxTextLength);

			return _GetInterfaceInformation(interfaceHandle, ref accessProviderName, ref interfaceName, ref interfaceSerialNumber, ref interfaceIdentifier);
		}

		/// <summary>
		/// Returns an array of frame types the interface interfaceHandle is capable to transmit/receive.
		/// </summary>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static ErrorCode GetSupportedFrameTypes(int interfaceHandle /* IN */, out FrameType[] supportedFrameTypesArray /* OUT */)
		{
			uint supportedFrameTypesCount = 0;
			supportedFrameTypesArray = new FrameType[0];

			// Get the count of supported frame types
			ErrorCode retVal = GetSupportedFrameTypesCount(interfaceHandle, out supportedFrameTypesCount);
			// This uses the same count-then-fetch pattern as GetAccessProviders. If no frame types
			// are reported, the output stays an empty array.
			if(retVal == ErrorCode.NoError && 0 < supportedFrameTypesCount)
			{
				FrameType[] localFrameTypesArray = new FrameType[supportedFrameTypesCount];

				//Get the supported frame types
				retVal = _GetSupportedFrameTypes(interfaceHandle, ref supportedFrameTypesCount, localFrameTypesArray);
				if(retVal == ErrorCode.NoError && 0 < supportedFrameTypesCount)
				{
					supportedFrameTypesArray = new FrameType[supportedFrameTypesCount];
					// Only the number of frame types reported by the second call is copied.
					Array.Copy(localFrameTypesArray, supportedFrameTypesArray, supportedFrameTypesCount);
				}
			}

			return retVal;
        }
		
		/// <summary>
        /// Reads frames from the receive queue of the interface interfaceHandle and copies them into receiveBuffer.
        /// </summary>
        /// <remarks>
        /// Because of the example of a maximum sized frame and of Ethernet II encapsulated, unfragmented UDP frames,
        /// try to ensure the following minimum sizes for the receiveBuffer: 
        /// <para>
        /// 1536 bytes for any single frame, 
        /// </para>
        /// <para>
        /// 49152 bytes for 32 single frames, or
        /// </para>
        /// <para>
        /// 1504032 bytes for 978 single frames.
		/// </para>
		/// Try to call the method often enough to prevent your receive queues from filling up.
		/// </remarks>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        public static ErrorCode ReadFrames(int interfaceHandle /* IN - Interface instance handle */, byte[] receiveBuffer /* IN - Pre-allocated buffer */, ref uint framesCount /* IN-OUT - IN: Allocated frames capacity; OUT: Frames count */)
		{
			// The whole array length is offered to the native side as the usable byte capacity.
			// framesCount is passed through unchanged, in and out.
			return _ReadFrames(interfaceHandle, (uint)receiveBuffer.Length, receiveBuffer, ref framesCount);
		}

		/// <summary>
		/// Reads frames from the receive queue of the interface interfaceHandle and copies them into an array of <see cref="torneTec.BusAccess.Ethernet.EthRawFrame"/> objects.
		/// </summary>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static ErrorCode ReadFrames(int interfaceHandle /* IN - Interface instance handle */, byte[] receiveBuffer /* IN - Pre-allocated buffer */, out EthRawFrame[] framesArray /* OUT */)
		{
			ErrorCode retVal = ErrorCode.NoError;
			uint framesCount = 0;
			framesArray = new EthRawFrame[0];

			// framesCount goes in as 0 and comes back as the number of frames placed in
			// receiveBuffer.
			retVal = _ReadFrames(interfaceHandle, (uint)receiveBuffer.Length, receiveBuffer, ref framesCount);
			if(retVal == ErrorCode.NoError && 0 < framesCount)
			{
				framesArray = new EthRawFrame[framesCount];
				// Frames lie back to back in the buffer. Each one starts where the previous one
				// ended, as given by its Length. For example, frames of Length 80 and 1514 start
				// at offsets 0 and 80.
				int bufferPosition = 0;
				for(uint i=0; i < framesCount; i++)
				{
					// Frames are parsed in order. A wrong Length on one frame moves the start of
					// every frame after it.
					framesArray[i].ReadFromBuffer(receiveBuffer, bufferPosition);
					bufferPosition += framesArray[i].Length;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Copies an array of torneTec.BusAccess.Ethernet.EthRawFrame objects into the transmit queue of the interface interfaceHandle.
		/// </summary>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static ErrorCode TransmitFrames(int interfaceHandle /* IN */, byte[] transmitBuffer /* IN */, EthRawFrame[] framesArray /* IN */, out uint sentFramesCount /* OUT */)
		{
			ErrorCode retVal = ErrorCode.NoError;
			sentFramesCount = 0;

			bool valuesFit = false;
			// This is the running total of the frame Lengths. It is compared with the buffer size
			// after each frame is added.
			int actualBufferSpace = 0;
			
			//check if the entire data fits to the transmitBuffer
			for(uint i=0; i < framesArray.Length; i++)
			{
				actualBufferSpace += framesArray[i].Length;
				// The loop stops as soon as the total passes the buffer size. For example, a
				// 1536-byte buffer holding frames of 1000 and 600 bytes trips this check on the
				// second frame.
				if(actualBufferSpace > transmitBuffer.Length)
				{
					// The flag is set when the frames do not fit. It is read below as "do not
					// transmit" and leads to BufferTooSmall.
					valuesFit = true;
					break;
				}
			}

			//Values fit to the buffer - transmit the frames
			if (valuesFit == false)
			{
				// Frames are written back to back in array order, which mirrors the layout
				// ReadFrames parses.
				int bufferPosition = 0;
				for(uint i=0; i < framesArray.Length; i++)
				{					
					framesArray[i].WriteToBuffer(transmitBuffer, bufferPosition);
					bufferPosition += framesArray[i].Length;
				}
				// The byte total is passed, not the frame count. The native side finds each
				// frame's bounds from the frame headers.
				retVal = _TransmitFrames(interfaceHandle, (uint)bufferPosition, transmitBuffer, out sentFramesCount);
			}
			//Values don't fit to buffer - return ErrorCode.BufferTooSmall
			else
			{
				// Nothing is written or sent in this case, and sentFramesCount stays 0.
				retVal = ErrorCode.BufferTooSmall;
			}
			return retVal;
		}
		
		/// <summary>
		/// Copies an array of torneTec.BusAccess.Ethernet.EthRawFrame objects into the transmit queue of the interface interfaceHandle.
		/// </summary>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
		public static ErrorCode TransmitFrames(int interfaceHandle /* IN */, byte[] transmitBuffer /* IN */, EthRawFrame[] framesArray /* IN */)
		{
			uint sentFramesCount = 0;
			// This overload discards the sent count, so a partial transmit can be seen only
			// through the returned error code.
			return TransmitFrames(interfaceHandle, transmitBuffer, framesArray, out sentFramesCount);
		}

		/// <summary>
		/// Copies a torneTec.BusAccess.Ethernet.EthRawFrame object into the transmit queue of the interface interfaceHandle.
		/// </summary>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        public static ErrorCode TransmitFrames(int interfaceHandle /* IN */, byte[] transmitBuffer /* IN */, EthRawFrame frame /* IN */)
		{
			// A single frame is wrapped in a one-element array, so it goes through the same fit
			// check and buffer layout as a batch.
			return TransmitFrames(interfaceHandle, transmitBuffer, new EthRawFrame[] {frame});
		}



		/// <summary>
        /// Copies a universal description, for the error code errorCode, of the error that happened last time the method was called.
        /// </summary>
        /// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        public static ErrorCode GetErrorText(ErrorCode errorCode /* IN */, out string errorText /* OUT */)
		{
			// The text is pre-filled with MaxTextLength spaces so that _GetErrorText allocates a
			// buffer of that size for the native call.
			errorText = new string(' ',Constants.MaxTextLength);
			
			return _GetErrorText(errorCode, ref errorText);
		}

		/// <summary>
        /// Copies details of the error that happened while accessing the interface interfaceHandle last, the method GetLastAccessProviderSpecificError() was called.
        /// </summary>
        /// <remarks>
        /// The library's main error code will be set <see cref="torneTec.BusAccess.Ethernet.ErrorCode.AccessProviderSpecificError"/>.
		/// </remarks><returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        public static ErrorCode GetLastAccessProviderSpecificError(int interfaceHandle /* IN */, out int accessProviderErrorCode /* OUT */, out string accessProviderErrorText /* OUT */)
		{
			// This pre-fill sizes the error text buffer. accessProviderErrorCode needs no
			// preparation because it is an out value.
			accessProviderErrorText = new string(' ',Constants.MaxTextLength);

			return _GetLastAccessProviderSpecificError(interfaceHandle, out accessProviderErrorCode, ref accessProviderErrorText);
		}


		/*********************************************************
		 * Native methods                                         
		 */
		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function removes all pending frames from receive queue of the interface referred by interfaceHandle.
        /// </summary>
        /// <remarks>
		/// This method can be called only while the interface is active.
		/// </remarks>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <seealso cref="torneTec.BusAccess.Ethernet.Functions.GetInterfaceBufferSize"/>
        /// <seealso cref="torneTec.BusAccess.Ethernet.Functions.ReadFrames()"/>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_FlushReceiveQueue", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern int DSETH_FlushReceiveQueue_( int arg0
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function gets the number of access providers.
        /// </summary>
		/// 
		/// <param name="arg0">System.UInt32*
		/// Buffer for the count.
		/// </param>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetAccessProvidersCount", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetAccessProvidersCount_( void* arg0
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function indicates whether a specifically addressed interface is accessible at the moment.
        /// </summary>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be addressed.
		/// </param>
		/// <param name="arg1">System.Byte*
		/// Buffer for the flag. Set if addressed interface is accessible at the moment.
		/// </param>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_IsInterfaceAccessible", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_IsInterfaceAccessible_( int arg0,
                  void* arg1
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function copies frames from the buffer transmitBuffer into the transmit queue of the interface addressed by the instance handle interfaceHandle.
        /// </summary>
        /// <remarks>
        /// Count and owning interface of the frames in the buffer are indicated by the frame headers.
        /// </remarks>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be addressed.
		/// </param>
		/// <param name="arg1">System.UInt32
		/// The transmitBuffer size in byte.
		/// </param>
		/// <param name="arg2">System.Byte*
		/// Pre-allocated buffer that receives the frame packages for transmission.
		/// </param>
		/// <param name="arg3">System.UInt32*
		/// Buffer that receives the count of frames in transmitBuffer that will be transmitted by the interface.
		/// </param>
		/// <seealso cref="torneTec.BusAccess.Ethernet.Functions.ReadFrames()"/>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_TransmitFrames", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_TransmitFrames_( int arg0,
                  uint arg1,
                  void* arg2,
                  void* arg3
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function provides automatic registration to the library torneTec GmbH Ethernet bus access API for a specific interface.
        /// </summary>
		/// 
		/// <param name="arg0">System.Byte*
		/// Interface's vendor name that will be used for registration.
		/// </param>
		/// <param name="arg1">System.Byte*
		/// Interface's name that will be used for registration.
		/// </param>
		/// <param name="arg2">System.Byte*
		/// Interface's serial number that will be used for registration.
		/// </param>
		/// <param name="arg3">System.Byte*
		/// Interface's channel identifier that will be used for registration.
		/// </param>
		/// <param name="arg4">System.Int32*
		/// Buffer for the instance handle of the interface that should match the specified attributes.
		/// </param>
		/// <remarks>
        /// This method retrieves all interfaces available. Afterwards, the available interfaces are checked for their vendor name,
        /// serial number, and channel identifier.
		/// </remarks>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_RegisterInterface", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_RegisterInterface_( void* arg0,
                  void* arg1,
                  void* arg2,
                  void* arg3,
                  void* arg4
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function sets a filter for the receive queue of the interface referred by interfaceHandle.
        /// </summary>
        /// <remarks>
        /// The filter expression must be an ANSI-string, that may not be longer than the defined maximum length.<seealso cref="torneTec.BusAccess.Ethernet.Constants.MaxFilterLength"/>
		/// </remarks>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <param name="arg1">System.Byte*
		/// Buffer that contains the ANSI-string filter expression.
		/// </param>
		/// <returns>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_SetFilter", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_SetFilter_( int arg0,
                  void* arg1
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function gets some informations about the interface referred by interfaceHandle.
		/// </summary>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <param name="arg1">System.Byte*
		/// Buffer for the interface's access provider name.
		/// </param>
		/// <param name="arg2">System.Byte*
		/// Buffer for the channel's name.
		/// </param>
		/// <param name="arg3">System.Byte*
		/// Buffer for the interface's serial number.
		/// </param>
		/// <param name="arg4">System.Byte*
		/// Buffer for the interface's channel identifier.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetInterfaceInformation", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetInterfaceInformation_( int arg0,
                  void* arg1,
                  void* arg2,
                  void* arg3,
                  void* arg4
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function removes all pending data from transmit queue(s) of the interface referred by interfaceHandle.
		/// </summary>
        /// <remarks>
        /// This method can only be called while the interface is active.
		/// </remarks>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be eferred.
		/// </param>
		/// <seealso cref="torneTec.BusAccess.Ethernet.Functions.GetInterfaceBufferSize"/>
        /// <seealso cref="torneTec.BusAccess.Ethernet.Functions.TransmitFrames()"/>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_FlushTransmitQueue", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern int DSETH_FlushTransmitQueue_( int arg0
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function returns the frame types the interface referred by interfaceHandle is capable to transmit and receive.
		/// </summary>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <param name="arg1">torneTec.BusAccess.Ethernet.FrameType*
		/// Buffer for the array of interface's supported frame types.
		/// </param>
		/// <param name="arg2">System.UInt32*
		/// Buffer for the counter of supportedFrameTypes.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetSupportedFrameTypes", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetSupportedFrameTypes_( int arg0,
                  void* arg1,
                  void* arg2
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function checks if an interface matching the provided attributes is available at the moment.
        /// </summary>
		/// 
		/// <param name="arg0">System.Byte*
		/// Interface's vendor name that will be checked for availability.
		/// </param>
		/// <param name="arg1">System.Byte*
		/// Interface's name that will be checked for availability.
		/// </param>
		/// <param name="arg2">System.Byte*
		/// Interface's serial number that will be checked for availability.
		/// </param>
		/// <param name="arg3">System.Byte*
		/// Interface's channel identifier that will be checked for availability.
		/// </param>
		/// <param name="arg4">System.Byte*
		/// Buffer for channel available flag.
		/// </param>
		/// <param name="arg5">System.UInt32
		/// Count of the attributes in additionalSearchAttributes.
		/// </param>
		/// <param name="arg6">torneTec.BusAccess.Ethernet.InterfacesSearchAttribute*
		/// Pre-allocated array containing additionalSearchAttributesCount vendor defined, interface related search keys and their desired values.
		/// </param>
		/// <remarks>
		/// Use parameter additionalSearchAttributes to refine the search. Set attributeKey and attributeValue to the appropriate values, required by the access provider.
		/// For example attributeKey and attributeValue can contain IP address and port ("IpAddress", "192.168.3.5:16802") for a torneTec hardware.
		/// </remarks>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_IsInterfaceAvailable", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_IsInterfaceAvailable_( void* arg0,
                  void* arg1,
                  void* arg2,
                  void* arg3,
                  void* arg4,
                  uint arg5,
                  void* arg6
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// A function to retrieve high resolution timestamps.
        /// </summary>
        /// <remarks>
        /// In conjunction with method DSETH_GetTimeResolution, it can be used to measure time spans, e.g. to generate the timestamps for transmitted frames below the library API.
		/// </remarks>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <param name="arg1">System.Int64*
		/// Buffer for the 64 bit counter of a high performance counter.
		/// </param>
		/// <param name="arg2">System.Int32*
		/// Buffer for the counter lower boundary.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetTime", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetTime_( int arg0,
                  void* arg1,
                  void* arg2
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function activates the interface interfaceHandle.
		/// </summary>
        /// <remarks>
        /// Data transmission methods can only be called after the interface has been activated with method DSETH_ActivateInterface.
        /// <para>This method can only be called if the interface has been initialized successfully, see DSETH_InitInterface.</para>
		/// </remarks>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_ActivateInterface", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern int DSETH_ActivateInterface_( int arg0
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function reads frames from the receive queue of the interface referred by interfaceHandle and copies them into the buffer receiveBuffer.          
        /// </summary>
        /// <remarks>
        /// Because of the example of a maximum sized frame and of Ethernet II encapsulated, unfragmented UDP frames,
        /// try to ensure the following minimum sizes for the receiveBuffer: 
        /// <para>
        /// - 1536 bytes for any single frame, 
        /// </para>
        /// <para>
        /// - 49152 bytes for 32 single frames, or
        /// </para>
        /// <para>
        /// - 1504032 bytes for 978 single frames.            
		/// </para>
		/// Try to call the method often enough to prevent your receive queues from filling up.
		/// </remarks>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <param name="arg1">System.UInt32
		/// The maximum storage space in number of bytes that the buffer receiveBuffer can provide.
		/// </param>
		/// <param name="arg2">System.Byte*
		/// Buffer that receives the frame data from receive queue of the interface.
		/// </param>
		/// <param name="arg3">System.UInt32*
		/// Count of frames provided by receiveBuffer after the call.
		/// </param>
		/// <seealso cref="torneTec.BusAccess.Ethernet.Functions.TransmitFrames()"/>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_ReadFrames", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_ReadFrames_( int arg0,
                  uint arg1,
                  void* arg2,
                  void* arg3
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function gets a list of all network interfaces that could be found by all supported access providers.
        /// </summary>
		/// 
		/// <param name="arg0">System.Byte*
		/// Buffer for interfaces' vendor name.
		/// </param>
		/// <param name="arg1">System.Byte*
		/// Buffer for interfaces' name.
		/// </param>
		/// <param name="arg2">System.UInt32
		/// The maximum count of interfaces that may be written to the buffers interfacesNames[0…*], interfacesSerialNumbers[0…*] and channelIdentifiers[0…*].
		/// </param>
		/// <param name="arg3">System.Byte*
		/// Buffer for interfaces' serial number.
		/// </param>
		/// <remarks>
		/// This function determines all interfaces that are currently available. Afterwards, all interfaces' vendor name, name, serial number and channel identifier are copied into the buffers.
		/// </remarks>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetAvailableInterfaces", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetAvailableInterfaces_( void* arg0,
                  void* arg1,
                  uint arg2,
                  void* arg3
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function gets the definition and the number of access providers.
		/// </summary>
		/// 
		/// <param name="arg0">System.UInt32*
		/// Buffer for the access providers count.
		/// </param>
		/// <param name="arg1">torneTec.BusAccess.Ethernet.AccessProviderInfo*
		/// Buffer for the supportedAccessProvidersArray.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetAccessProviders", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetAccessProviders_( void* arg0,
                  void* arg1
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function deactivates the interface interfaceHandle.
		/// </summary>
        /// <remarks>
		/// Load library removed all interface specific objects in the handle tree.
		/// This includes the respective interface objects and all interface related settings, i.e. receive filters.
		/// After that, the interface handle is no longer valid and is processed as any other already unregistered handle.
		/// This method automatically flushes all transmit queues of the interface.
		/// </remarks>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_DeactivateInterface", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern int DSETH_DeactivateInterface_( int arg0
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function gets the number of supported frame types of the interface referred by interfaceHandle.
		/// </summary>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <param name="arg1">System.UInt32*
		/// Buffer for the count.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetSupportedFrameTypesCount", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetSupportedFrameTypesCount_( int arg0,
                  void* arg1
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function prepares the interface interfaceHandle, after it has been registered with DSETH_RegisterInterface.
        /// </summary>
        /// <remarks>
        /// This function may only be called while the interface is passive.
		/// </remarks>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_InitInterface", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern int DSETH_InitInterface_( int arg0
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function gets the number of interfaces available.
		/// </summary>
		/// <remarks>
		/// This function evaluates all network interfaces that are available at the time, being provided by any supported access provider.
		/// </remarks>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetAvailableInterfacesCount", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetAvailableInterfacesCount_( void* arg0,
                  uint arg1,
                  void* arg2
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function gets some informations about the interface referred by interfaceHandle.
		/// </summary>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <param name="arg1">System.UInt16*
		/// Buffer for channel type flags.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetInterfaceCapabilities", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetInterfaceCapabilities_( int arg0,
                  void* arg1
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function copies a universal description for the error errorCode.
        /// </summary>
		/// 
		/// <param name="arg0">torneTec.BusAccess.Ethernet.ErrorCode
		/// The errorCode that leads to the error that was determined lastly.
		/// </param>
		/// <param name="arg1">System.Byte*
		/// Buffer for error text.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetErrorText", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetErrorText_( int arg0,
                  void* arg1
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// A function to determine the timing resolution of high resolution timestamps.
        /// </summary>
        /// <remarks>
        /// This method delivers the high resolution timestamps for transmitted frames below the library API.
		/// </remarks>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <param name="arg1">System.Int32*
		/// Buffer for the nominator, i.e. the counted timeticks. If zero then the timestamps are taked directly from processor clock.
		/// </param>
		/// <param name="arg2">System.Int32*
		/// Buffer for the denominator, i.e. the time in [s].
		/// </param>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetTimeResolution", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetTimeResolution_( int arg0,
                  void* arg1,
                  void* arg2
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function unregisters to the library torneTec GmbH Ethernet bus access API for the interface referred by interfaceHandle.
        /// </summary>
        /// <remarks>
        /// This method automatically calls DSETH_DeactivateInterface, if the interface is still activated.
        /// <para>That means it also flushes all transmit queues of the interface.</para>
		/// </remarks>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_UnregisterInterface", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern int DSETH_UnregisterInterface_( int arg0
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function gets the MAC address of the interface interfaceHandle.
		/// </summary>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <param name="arg1">System.Byte*
		/// Buffer for the interface's MAC address.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetInterfaceMacAddress", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetInterfaceMacAddress_( int arg0,
                  void* arg1
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function copies details of the error that happened while accessing the interface interfaceHandle last, the method DSETH_GetLastAccessProviderSpecificError was called.
        /// </summary>
        /// <remarks>
        /// The library's main error code will be set <see cref="torneTec.BusAccess.Ethernet.ErrorCode.AccessProviderSpecificError"/>.
		/// </remarks>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <param name="arg1">System.Int32*
		/// Buffer for the access provider's error code.
		/// </param>
		/// <param name="arg2">System.Byte*
		/// Buffer for the access provider's error text.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetLastAccessProviderSpecificError", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetLastAccessProviderSpecificError_( int arg0,
                  void* arg1,
                  void* arg2
                  );

		/// <summary>Library load - native method definition. Wraps C-API native call.</summary>
		/// <summary>
        /// This function gets the transmit and receive queue size of the interface interfaceHandle.
		/// </summary>
		/// 
		/// <param name="arg0">System.Int32
		/// The interface's instance handle to be referred.
		/// </param>
		/// <param name="arg1">System.UInt32*
		/// Buffer for the number in bytes.
		/// </param>
		/// <returns><returnvalue>An error code, defined by <see cref="torneTec.BusAccess.Ethernet.ErrorCode"/>.</returns>
        [DllImport("DsEthernetApi10.dll", EntryPoint = "DSETH_GetInterfaceBufferSize", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
		static extern unsafe int DSETH_GetInterfaceBufferSize_( int arg0,
                  void* arg1
                  );

	} // class Functions
}
