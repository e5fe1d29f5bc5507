namespace torneTec.BusAccess.FlexRay {
    using SharpDX;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Contains the encapsulated API functions of the DsFlexRayApi20 (marshalling half).
    /// </summary>
    public partial class Functions {

        /// <summary>
        /// Initializes the whole API session.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <returns>The error code</returns>
        public static unsafe ErrorCode InitFlexRayApi(out int application) {
            fixed (int* arg0 = &application) {
                ErrorCode result = (ErrorCode)DSFLX_InitFlexRayApi_(arg0);
                return result;
            }
        }

        /// <summary>
        /// Registers a FlexRay communication controller.
        /// </summary>
        /// <param name="controller">The controller handle to register the controller under (0 to DS_FLX_MAX_CONTROLLERS - 1)</param>
        /// <param name="vendorName">The name of the developer or the vendor</param>
        /// <param name="deviceName">The name of the FlexRay device</param>
        /// <param name="applicationName">The name of the measurement and automation software</param>
        /// <param name="controllerType">The type of the controller</param>
        /// <param name="serialNumber">The serial number of the controller</param>
        /// <returns>The error code</returns>
        public static unsafe ErrorCode RegisterController(int controller, string vendorName, string deviceName, string applicationName, int controllerType, string serialNumber) {
            nint arg1 = Utilities.StringToHGlobalAnsi(vendorName);
            nint arg2 = Utilities.StringToHGlobalAnsi(deviceName);
            nint arg3 = Utilities.StringToHGlobalAnsi(applicationName);
            nint arg5 = Utilities.StringToHGlobalAnsi(serialNumber);
            ErrorCode result = (ErrorCode)DSFLX_RegisterController_(controller, (void*)(System.IntPtr)arg1, (void*)(System.IntPtr)arg2, (void*)(System.IntPtr)arg3, controllerType, (void*)(System.IntPtr)arg5);
            Marshal.FreeHGlobal(arg1);
            Marshal.FreeHGlobal(arg2);
            Marshal.FreeHGlobal(arg3);
            Marshal.FreeHGlobal(arg5);
            return result;
        }

        /// <summary>
        /// Configures a message buffer.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="messageBufferID">The index of the configured message buffer</param>
        /// <param name="msgBufferCfg">The required configuration</param>
        /// <returns>The error code</returns>
        public static unsafe ErrorCode ConfigureMessageBuffer(int controller, out int messageBufferID, MessageBufferConfiguration msgBufferCfg) {
            fixed (int* arg1 = &messageBufferID) {
                ErrorCode result = (ErrorCode)DSFLX_ConfigureMessageBuffer_(controller, arg1, msgBufferCfg);
                return result;
            }
        }

        /// <summary>
        /// Sends a new message.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="messageBufferID">The index of the message buffer to be used</param>
        /// <param name="message">The message payload (at most DS_FLX_MAX_FRAME_LEN bytes)</param>
        /// <returns>The error code</returns>
        public static unsafe ErrorCode TransmitMessage(int controller, int messageBufferID, byte[] message) {
            if (message.Length > Constants.DS_FLX_MAX_FRAME_LEN) {
                return ErrorCode.DataLength;
            }
            fixed (byte* arg2 = message) {
                ErrorCode result = (ErrorCode)DSFLX_TransmitMessage_(controller, messageBufferID, arg2, (byte)message.Length);
                return result;
            }
        }

        /// <summary>
        /// Receives the latest FlexRay messages from the controller.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="messages">The received messages</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// The native buffer belongs to the library; the frames are copied out of it.
        /// </remarks>
        public static unsafe ErrorCode ReceiveMessages(int controller, out Frame[] messages) {
            Frame* messageData = null;
            int length = 0;
            ErrorCode result = (ErrorCode)DSFLX_ReceiveMessages_(controller, &messageData, &length);
            messages = new Frame[messageData == null ? 0 : length];
            for (int i = 0; i < messages.Length; i++) {
                messages[i] = messageData[i];
            }
            return result;
        }

        /// <summary>
        /// Gets the state of the controller.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="controllerState">The state of the controller</param>
        /// <returns>The error code</returns>
        public static unsafe ErrorCode GetControllerState(int controller, out ControllerState controllerState) {
            fixed (ControllerState* arg1 = &controllerState) {
                ErrorCode result = (ErrorCode)DSFLX_GetControllerState_(controller, arg1);
                return result;
            }
        }

        /// <summary>
        /// Gets the vendor and interface information.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="vendorInformation">The vendor API information</param>
        /// <param name="interfaceInformation">The interface (controller) information</param>
        /// <returns>The error code</returns>
        public static unsafe ErrorCode GetVendorInformation(int controller, out VendorInformation vendorInformation, out ControllerInformation interfaceInformation) {
            VendorInformation.__Native arg1 = default;
            ControllerInformation.__Native arg2 = default;
            ErrorCode result = (ErrorCode)DSFLX_GetVendorInformation_(controller, &arg1, &arg2);
            vendorInformation = new VendorInformation {
                VendorName = Utilities.PtrToStringAnsi((nint)(&arg1.VendorName), Constants.DS_FLX_MAX_STRING_LEN),
                VendorApiDllName = Utilities.PtrToStringAnsi((nint)(&arg1.VendorApiDllName), Constants.DS_FLX_MAX_STRING_LEN),
                VendorApiVersion = arg1.VendorApiVersion,
                RequiredVendorApiVersion = arg1.RequiredVendorApiVersion,
                VendorApiState = (ErrorCode)arg1.VendorApiState
            };
            interfaceInformation = FromNative(&arg2);
            return result;
        }

        /// <summary>
        /// Gets a list of connected devices and their controllers.
        /// </summary>
        /// <param name="hApplication">The API session handle</param>
        /// <param name="sizeOfAvailableControllers">In: the length of the list; out: the number of available controllers</param>
        /// <param name="availableControllers">The list to fill, or <code>null</code> to query the number only</param>
        /// <returns>The error code</returns>
        public static unsafe ErrorCode GetAvailableControllers(int hApplication, ref int sizeOfAvailableControllers, ControllerInformation[] availableControllers) {
            int size = availableControllers == null ? 0 : Math.Min(sizeOfAvailableControllers, availableControllers.Length);
            var arg1 = new ControllerInformation.__Native[size];
            ErrorCode result;
            fixed (ControllerInformation.__Native* native = arg1) {
                result = (ErrorCode)DSFLX_GetAvailableControllers_(hApplication, native, &size);
                for (int i = 0; result == ErrorCode.NoError && i < size && i < arg1.Length; i++) {
                    availableControllers[i] = FromNative(&native[i]);
                }
            }
            sizeOfAvailableControllers = size;
            return result;
        }

        /// <summary>
        /// Gets the clear text of an API error code. The buffer size is taken from the length of
        /// errorText; with <code>null</code> only the needed length is queried.
        /// </summary>
        public static unsafe ErrorCode GetAPIErrorText(int hApplication, ErrorCode errorCode, ref string errorText, out int maxStringLength) {
            maxStringLength = errorText == null ? 0 : errorText.Length + 1;
            nint arg2 = errorText == null ? 0 : Utilities.StringToHGlobalAnsi(errorText);
            ErrorCode result;
            fixed (int* arg3 = &maxStringLength) {
                result = (ErrorCode)DSFLX_GetAPIErrorText_(hApplication, (uint)errorCode, (void*)(System.IntPtr)arg2, arg3);
            }
            if (arg2 != 0) {
                errorText = Utilities.PtrToStringAnsi(arg2, errorText.Length);
                Marshal.FreeHGlobal(arg2);
            }
            return result;
        }

        /// <summary>
        /// Gets the last vendor specific error code and its clear text. The buffer size is taken
        /// from the length of errorText; with <code>null</code> only the needed length is queried.
        /// </summary>
        public static unsafe ErrorCode GetLastVendorSpecificError(int hApplication, out int vendorSpecificError, ref string errorText, out int maxStringLength) {
            maxStringLength = errorText == null ? 0 : errorText.Length + 1;
            nint arg2 = errorText == null ? 0 : Utilities.StringToHGlobalAnsi(errorText);
            ErrorCode result;
            fixed (int* arg1 = &vendorSpecificError)
            fixed (int* arg3 = &maxStringLength) {
                result = (ErrorCode)DSFLX_GetLastVendorSpecificError_(hApplication, arg1, (void*)(System.IntPtr)arg2, arg3);
            }
            if (arg2 != 0) {
                errorText = Utilities.PtrToStringAnsi(arg2, errorText.Length);
                Marshal.FreeHGlobal(arg2);
            }
            return result;
        }

        private static unsafe ControllerInformation FromNative(ControllerInformation.__Native* native) {
            return new ControllerInformation {
                VendorName = Utilities.PtrToStringAnsi((nint)(&native->VendorName), Constants.DS_FLX_MAX_STRING_LEN),
                InterfaceType = Utilities.PtrToStringAnsi((nint)(&native->InterfaceType), Constants.DS_FLX_MAX_STRING_LEN),
                ControllerIndex = native->ControllerIndex,
                Connection = Utilities.PtrToStringAnsi((nint)(&native->Connection), Constants.DS_FLX_MAX_STRING_LEN),
                UserDefinedString = Utilities.PtrToStringAnsi((nint)(&native->UserDefinedString), Constants.DS_FLX_MAX_STRING_LEN),
                HwSerialNumber = Utilities.PtrToStringAnsi((nint)(&native->HwSerialNumber), Constants.DS_FLX_MAX_HW_STRING)
            };
        }
    }

    public unsafe partial struct Frame {
        /// <summary>
        /// The payload of the frame (PayloadLength bytes).
        /// </summary>
        public byte[] Data {
            get {
                var data = new byte[Math.Min((int)PayloadLength, Constants.DS_FLX_MAX_FRAME_LEN)];
                for (int i = 0; i < data.Length; i++) {
                    data[i] = _Data[i];
                }
                return data;
            }
        }
    }
}
