namespace torneTec.BusAccess.FlexRay {
    using global::torneTec.BusAccess.FlexRay20;
    using SharpDX;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Contains the encapsulated API functions of the DsFlexRayApi20.
    /// </summary>
    public partial class Functions {

        // Methods

        /// <summary>
        /// Extends the plug-in search path with the search path of the specified hardware vendor.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <param name="vendorName">The vendor name</param>
        /// <param name="interfaceSearchExtension">The search extension</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_AddInterfaceSearchExtension", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_AddInterfaceSearchExtension_(int arg0, void* arg1, void* arg2);

        /// <summary>
        /// Extends the plug-in search path with the search path of the specified hardware vendor.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <param name="vendorName">The vendor name</param>
        /// <param name="interfaceSearchExtension">The search extension, or <code>NULL</code> to clear existing extensions</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// The plug-in search path is used to search for and to initialize different FlexRay controllers.
        /// </remarks>
        public static unsafe ErrorCode AddInterfaceSearchExtension(int application, string vendorName, string interfaceSearchExtension) {
            // Both strings are copied to unmanaged ANSI memory, since the import takes raw
            // pointers and the native side reads narrow characters.
            nint arg1 = Utilities.StringToHGlobalAnsi(vendorName);
            nint arg2 = Utilities.StringToHGlobalAnsi(interfaceSearchExtension);
            // The native result is an unsigned value cast to ErrorCode; codes that ErrorCode does
            // not name still pass through unchanged.
            ErrorCode result = (ErrorCode)DSFLX_AddInterfaceSearchExtension_(application, (void*)(System.IntPtr)arg1, (void*)(System.IntPtr)arg2);
            // Freeing right after the call is valid only because the native side is not handed
            // ownership of the copies; both buffers are released on every path that returns
            // normally.
            Marshal.FreeHGlobal(arg1);
            Marshal.FreeHGlobal(arg2);
            return result;
        }

        /// <summary>
        /// Start a FlexRay communication controller.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_StartController", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern uint DSFLX_StartController_(int arg0);

        /// <summary>
        /// Start a FlexRay communication controller.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <returns>The error code</returns>
        public static ErrorCode StartController(int controller) {
            // The handle is passed through untouched; any range or state check is left to the
            // native library.
            ErrorCode result = (ErrorCode)DSFLX_StartController_(controller);
            return result;
        }

        /// <summary>
        /// Changes the configuration of a communication controller. This function is intended to configure a controller once directly after registration.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="ccConfig">The configuration data</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_ConfigureController", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern uint DSFLX_ConfigureController_(int arg0, ControllerConfiguration arg1);

        /// <summary>
        /// Changes the configuration of a communication controller. This function is intended to configure a controller once directly after registration.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="ccConfig">The configuration data</param>
        /// <returns>The error code</returns>
        public static ErrorCode ConfigureController(int controller, ControllerConfiguration ccConfig) {
            // The configuration struct is passed by value, so its managed layout must match the
            // native struct exactly.
            ErrorCode result = (ErrorCode)DSFLX_ConfigureController_(controller, ccConfig);
            return result;
        }

        /// <summary>
        /// Changes the configuration of a message buffer.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="messageBufferID">The index of the message buffer to configure</param>
        /// <param name="msgBufferCfg">The required configuration</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// <para>
        /// The number of available message buffers
        /// </para>
        /// <para>
        /// depends on the communication interface.
        /// </para>
        /// <para>
        /// Buffer with index <code>(messageBufferID - 1)</code> is configured.
        /// </para>
        /// <para>
        /// It is not allowed to modify buffers which are assigned to static slots within dynamic segment.
        /// </para>
        /// </remarks>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_ReconfigureMessageBuffer", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern uint DSFLX_ReconfigureMessageBuffer_(int arg0, int arg1, MessageBufferConfiguration arg2);

        /// <summary>
        /// Changes the configuration of a message buffer.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="messageBufferID">The index of the message buffer to configure</param>
        /// <param name="msgBufferCfg">The required configuration</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// <para>
        /// The number of available message buffers
        /// </para>
        /// <para>
        /// depends on the communication interface.
        /// </para>
        /// <para>
        /// Buffer with index <code>(messageBufferID - 1)</code> is configured.
        /// </para>
        /// <para>
        /// It is not allowed to modify buffers which are assigned to static slots within dynamic segment.
        /// </para>
        /// </remarks>
        public static ErrorCode ReconfigureMessageBuffer(int controller, int messageBufferID, MessageBufferConfiguration msgBufferCfg) {
            // Per the remarks, messageBufferID is one-based: passing 1 configures native buffer 0.
            ErrorCode result = (ErrorCode)DSFLX_ReconfigureMessageBuffer_(controller, messageBufferID, msgBufferCfg);
            return result;
        }

        /// <summary>
        /// Stops communication and unregisters controller at a previous registration.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_UnRegisterController", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern uint DSFLX_UnRegisterController_(int arg0);

        /// <summary>
        /// Stops communication and unregisters controller at a previous registration.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <returns>The error code</returns>
        public static ErrorCode UnRegisterController(int controller) {
            // Unregistering also stops communication, so a separate StopController call beforehand
            // is not required.
            ErrorCode result = (ErrorCode)DSFLX_UnRegisterController_(controller);
            return result;
        }

        /// <summary>
        /// Gets the search path of the specified hardware vendor.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <param name="vendorName">The vendor name</param>
        /// <param name="index">The index of the extension</param>
        /// <param name="interfaceSearchExtension">The search extension</param>
        /// <param name="maxStringLength">The maximum string length</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_GetInterfaceSearchExtension", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_GetInterfaceSearchExtension_(int arg0, void* arg1, int arg2, void* arg3, int arg4);

        /// <summary>
        /// Gets the search path of the specified hardware vendor.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <param name="vendorName">The vendor name</param>
        /// <param name="index">The index of the extension</param>
        /// <param name="interfaceSearchExtension">The search extension</param>
        /// <param name="maxStringLength">The maximum string length</param>
        /// <returns>The error code</returns>
        public static unsafe ErrorCode GetInterfaceSearchExtension(int application, string vendorName, int index, ref string interfaceSearchExtension, int maxStringLength) {
            // The caller's string sizes the unmanaged buffer; the text the native side writes
            // there is read back into it before the buffer is freed.
            nint arg1 = Utilities.StringToHGlobalAnsi(vendorName);
            nint arg3 = Utilities.StringToHGlobalAnsi(interfaceSearchExtension);
            // maxStringLength is forwarded as given and is not tied to the length of the copy made
            // above.
            ErrorCode result = (ErrorCode)DSFLX_GetInterfaceSearchExtension_(application, (void*)(System.IntPtr)arg1, index, (void*)(System.IntPtr)arg3, maxStringLength);
            interfaceSearchExtension = Utilities.PtrToStringAnsi(arg3, maxStringLength);
            Marshal.FreeHGlobal(arg1);
            Marshal.FreeHGlobal(arg3);
            return result;
        }

        /// <summary>
        /// Gets the last vendor specific error code and its clear text.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <param name="vendorSpecificError">The last vendor specific error</param>
        /// <param name="vendorSpecificErrorString">The last vendor specific error string</param>
        /// <param name="maxStringLength">The maximum string length</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// The information DS_ERROR_VENDOR_SPECIFIC indicates that the string contains detailed information about what went wrong inside the communication controller.
        /// </remarks>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_GetLastVendorSpecificError", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_GetLastVendorSpecificError_(int arg0, void* arg1, void* arg2, void* arg3);

        /// <summary>
        /// Gets the clear text of the last vendor specific error.
        /// </summary>
        /// <param name="hApplication">The API session handle</param>
        /// <returns>The last vendor specific error string, or <code>null</code> if it could not be read</returns>
        public static string GetLastVendorSpecificError(int hApplication) {
            // The error code from the native call is discarded here; only the text is returned.
            int ulErrorCode;
            string szErrorText;
            ErrorCode returnCode = GetLastVendorSpecificError(hApplication, out ulErrorCode, out szErrorText);
            // InfoNotEnoughMemory counts as success, so text that may be cut short is still
            // returned instead of null.
            if (returnCode == ErrorCode.Success || returnCode == ErrorCode.InfoNotEnoughMemory) {
                return szErrorText;
            }
            return null;
        }

        /// <summary>
        /// Gets the last vendor specific error code and its clear text.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <param name="vendorSpecificError">The last vendor specific error</param>
        /// <param name="vendorSpecificErrorString">The last vendor specific error string</param>
        /// <param name="maxStringLength">The maximum string length</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// <para>
        /// The information DS_ERROR_VENDOR_SPECIFIC indicates that the string contains
        /// </para>
        /// <para>
        /// detailed information about what went wrong inside the communication
        /// </para>
        /// <para>
        /// controller.
        /// </para>
        /// </remarks>
        public static ErrorCode GetLastVendorSpecificError(int hApplication, out int ulErrorCodeOutRef, out string szErrorTextBufferRef) {
            // First pass with no buffer: it only asks the native side for the text length it
            // needs.
            string text = null;
            int subMaxStringLength = 0;
            ErrorCode returnCode = GetLastVendorSpecificError(hApplication, out ulErrorCodeOutRef, ref text, out subMaxStringLength);
            // InfoNotEnoughMemory is expected on the sizing pass, because the null buffer is too
            // small.
            if (returnCode == ErrorCode.Success || returnCode == ErrorCode.InfoNotEnoughMemory) {
                // The post-increment allocates the reported length, then raises the count by one
                // for the second call; with a length of 20, 20 spaces are allocated and 21 is
                // passed.
                szErrorTextBufferRef = new string(' ', subMaxStringLength++);
                return GetLastVendorSpecificError(hApplication, out ulErrorCodeOutRef, ref szErrorTextBufferRef, out subMaxStringLength);
            }
            // On failure the out text is null, and the caller gets the native code from the first
            // pass.
            szErrorTextBufferRef = null;
            return returnCode;
        }

        /// <summary>
        /// Registers a FlexRay communication controller.
        /// </summary>
        /// <param name="controller">A pointer to a controller</param>
        /// <param name="vendorName">The name of the developer or the vendor</param>
        /// <param name="deviceName">The name of the FlexRay device</param>
        /// <param name="applicationName">The name of the measurement and automation software</param>
        /// <param name="controllerType">The type of the controller</param>
        /// <param name="serialNumber">The serial number of the controller</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_RegisterController", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_RegisterController_(int arg0, void* arg1, void* arg2, void* arg3, int arg4, void* arg5);

        /// <summary>
        /// Clears all vendors search extension of the API sessions search extension list.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <param name="vendorName">The vendor name</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// The plug-in search path is used to search for and to initialize different FlexRay controllers.
        /// </remarks>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_ClearInterfaceSearchExtensions", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_ClearInterfaceSearchExtensions_(int arg0, void* arg1);

        /// <summary>
        /// Clears all vendors search extension of the API sessions search extension list.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <param name="vendorName">The vendor name</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// The plug-in search path is used to search for and to initialize different FlexRay controllers.
        /// </remarks>
        public static unsafe ErrorCode ClearInterfaceSearchExtensions(int application, string vendorName) {
            // A null vendorName yields whatever pointer the utility gives back for null, and that
            // value is passed on unchanged.
            nint arg1 = Utilities.StringToHGlobalAnsi(vendorName);
            ErrorCode result = (ErrorCode)DSFLX_ClearInterfaceSearchExtensions_(application, (void*)(System.IntPtr)arg1);
            Marshal.FreeHGlobal(arg1);
            return result;
        }

        /// <summary>
        /// Shuts down the whole API session.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// <para>
        /// Desrtoys all FlexRay controller instances of this session,
        /// </para>
        /// <para>
        /// and no further FlexRay function can be called through you.
        /// </para>
        /// <para>
        /// The API is completely freed and must be re-initialzed for future use.
        /// </para>
        /// </remarks>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_CloseFlexRayApi", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern uint DSFLX_CloseFlexRayApi_(int arg0);

        /// <summary>
        /// Shuts down the whole API session.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// <para>
        /// Desrtoys all FlexRay controller instances of this session,
        /// </para>
        /// <para>
        /// and no further FlexRay function can be called through you.
        /// </para>
        /// <para>
        /// The API is completely freed and must be re-initialzed for future use.
        /// </para>
        /// </remarks>
        public static ErrorCode CloseFlexRayApi(int application) {
            // After this call every controller handle from the session is invalid; register again
            // only after a new init.
            ErrorCode result = (ErrorCode)DSFLX_CloseFlexRayApi_(application);
            return result;
        }

        /// <summary>
        /// Changes the configuration of a communication controller. This function is intended to configure a controller once directly after registration.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="configFile">The path to the file, containing the configuration</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// <para>
        /// It is not recommended to call this function during communication. This can cause unknown behavior!
        /// </para>
        /// <para>
        /// <br />
        /// The configuration file with default values for the controllerUserString
        /// </para>
        /// <para>
        /// is a CSV file with the following layout:
        /// </para>
        /// <para>
        /// Action;Value;Comment;
        /// </para>
        /// <para>
        /// Parameter A-ABS;;Abs commit point;;
        /// </para>
        /// <para>
        /// Parameter A-ACT;;Active action point;;
        /// </para>
        /// <para>and so on ... For an example, refer to the default configuration file from the message database.</para>
        /// <para>There are several pre-defined default configuration files available at:</para>
        /// <para>C:\ProgramData\Vector\FlexRayAPI\Message Database</para>
        /// <para>
        /// These are .fmd files which can be used here.
        /// </para>
        /// </remarks>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_ConfigureControllerByFile", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_ConfigureControllerByFile_(int arg0, void* arg1);

        /// <summary>
        /// Changes the configuration of a communication controller. This function is intended to configure a controller once directly after registration.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="configFile">The path to the file, containing the configuration</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// <para>
        /// It is not recommended to call this function during communication. This
        /// </para>
        /// <para>
        /// can cause unknown behavior!
        /// </para>
        /// <para>
        /// <br />
        /// The configuration file with default values for the controllerUserString
        /// </para>
        /// <para>
        /// is a CSV file with the following layout:
        /// </para>
        /// <para>
        /// Action;Value;Comment;
        /// </para>
        /// <para>
        /// Parameter A-ABS;;Abs commit point;;
        /// </para>
        /// <para>
        /// Parameter A-ACT;;Active action point;;
        /// </para>
        /// <para>
        /// and so on ... For an example, refer to the default configuration file from the message database.
        /// </para>
        /// <para>
        /// There are several pre-defined default configuration files available at:
        /// </para>
        /// <para>
        /// C:\ProgramData\Vector\FlexRayAPI\Message Database
        /// </para>
        /// <para>
        /// These are .fmd files which can be used here.
        /// </para>
        /// </remarks>
        public static unsafe ErrorCode ConfigureControllerByFile(int controller, string configFile) {
            // The path is passed as ANSI, so characters outside the current code page may not
            // reach the native side intact.
            nint arg1 = Utilities.StringToHGlobalAnsi(configFile);
            ErrorCode result = (ErrorCode)DSFLX_ConfigureControllerByFile_(controller, (void*)(System.IntPtr)arg1);
            Marshal.FreeHGlobal(arg1);
            return result;
        }

        /// <summary>
        /// Gets the serial number of the interface.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="serialNumber">The serial number</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_GetSerialNumber", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_GetSerialNumber_(int arg0, void* arg1);

        /// <summary>
        /// Gets the serial number of the interface.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="serialNumber">The serial number</param>
        /// <returns>The error code</returns>
        public static unsafe ErrorCode GetSerialNumber(int controller, ref string serialNumber) {
            // What the native side writes into this copy of the caller's string is read back into
            // it before the copy is freed.
            nint arg1 = Utilities.StringToHGlobalAnsi(serialNumber);
            ErrorCode result = (ErrorCode)DSFLX_GetSerialNumber_(controller, (void*)(System.IntPtr)arg1);
            serialNumber = Utilities.PtrToStringAnsi(arg1, Constants.DS_FLX_MAX_HW_STRING);
            Marshal.FreeHGlobal(arg1);
            return result;
        }

        /// <summary>
        /// Changes the configuration of a message buffer.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="messageBufferID">The index of the message buffer to configure</param>
        /// <param name="msgBufferCfg">The required configuration</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// <para>
        /// The number of available message buffers
        /// </para>
        /// <para>
        /// depends on the communication interface.
        /// </para>
        /// <para>
        /// Buffer with index <code>(messageBufferID - 1)</code> is configured.
        /// </para>
        /// </remarks>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_ConfigureMessageBuffer", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_ConfigureMessageBuffer_(int arg0, void* arg1, MessageBufferConfiguration arg2);

        /// <summary>
        /// Gets the vendor and interface information.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="vendorInformation">The name of the DLL developer or vendor</param>
        /// <param name="interfaceInformation">The name of the interface</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_GetVendorInformation", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_GetVendorInformation_(int arg0, void* arg1, void* arg2);

        /// <summary>
        /// Gets a list of connected devices and their controllers.
        /// </summary>
        /// <param name="hApplication">The API session handle</param>
        /// <param name="structControllerInfoRef">The available controllers</param>
        /// <returns>The error code</returns>
        public static ErrorCode GetAvailableControllers(int hApplication, out ControllerInformation[] structControllerInfoRef) {
            // Two-pass query: a null array only asks for the count, then an array of that size is
            // filled.
            int ulCountOfAvailableControllers = 0;
            ErrorCode returnCode = GetAvailableControllers(hApplication, ref ulCountOfAvailableControllers, null);
            // InfoNotEnoughMemory is expected on the first pass, because no array was supplied.
            if (returnCode == ErrorCode.Success || returnCode == ErrorCode.InfoNotEnoughMemory) {
                // With a count of 0, this allocates an empty array and the second call still runs.
                structControllerInfoRef = new ControllerInformation[ulCountOfAvailableControllers];
                // The count is passed by ref, so the native side can update it; the array keeps
                // the length from the first pass.
                return GetAvailableControllers(hApplication, ref ulCountOfAvailableControllers, structControllerInfoRef);
            }
            // The out array is null on failure, never empty.
            structControllerInfoRef = null;
            return returnCode;
        }

        /// <summary>
        /// Gets the clear text of an API error code.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <param name="DSFLEX_CO_error_code">The error code</param>
        /// <param name="error_text_buffer">The error clear text</param>
        /// <param name="maxStringLength">The maximum string length</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_GetAPIErrorText", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_GetAPIErrorText_(int arg0, uint arg1, void* arg2, void* arg3);

        /// <summary>
        /// Gets the clear text of an API error code.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <param name="DSFLEX_CO_error_code">The error code</param>
        /// <param name="error_text_buffer">The error clear text</param>
        /// <param name="maxStringLength">The maximum string length</param>
        /// <returns>The error code</returns>
        public static ErrorCode GetAPIErrorText(int hApplication, ErrorCode dstflercoErrorCode, out string szErrorTextBufferRef) {
            // Same two-pass sizing as GetLastVendorSpecificError: ask for the length, then fetch
            // into a buffer of spaces.
            string text = null;
            int subMaxStringLength = 0;
            ErrorCode returnCode = GetAPIErrorText(hApplication, dstflercoErrorCode, ref text, out subMaxStringLength);
            if (returnCode == ErrorCode.Success || returnCode == ErrorCode.InfoNotEnoughMemory) {
                // Allocates the reported length and passes one more as the limit; a length of 30
                // gives 30 spaces and a limit of 31.
                szErrorTextBufferRef = new string(' ', subMaxStringLength++);
                return GetAPIErrorText(hApplication, dstflercoErrorCode, ref szErrorTextBufferRef, out subMaxStringLength);
            }
            // The out text is null when the sizing pass fails.
            szErrorTextBufferRef = null;
            return returnCode;
        }

        /// <summary>
        /// Gets the FlexRay API user string.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="userString">The user string</param>
        /// <param name="maxStringLength">The maximum string length</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_GetUserString", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_GetUserString_(int arg0, void* arg1);

        /// <summary>
        /// Gets the FlexRay API user string.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="userString">The user string</param>
        /// <param name="maxStringLength">The maximum string length</param>
        /// <returns>The error code</returns>
        public static unsafe ErrorCode GetUserString(int controller, ref string userString) {
            // The user string is written into an unmanaged copy of the caller's string and read
            // back into it before the copy is freed.
            nint arg1 = Utilities.StringToHGlobalAnsi(userString);
            ErrorCode result = (ErrorCode)DSFLX_GetUserString_(controller, (void*)(System.IntPtr)arg1);
            userString = Utilities.PtrToStringAnsi(arg1, Constants.DS_FLX_MAX_STRING_LEN);
            Marshal.FreeHGlobal(arg1);
            return result;
        }

        /// <summary>
        /// Gets the target time.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="underlyingHWTime">The current target time</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_GetTargetTime", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_GetTargetTime_(int arg0, void* arg1);

        /// <summary>
        /// Gets the time stamp frequency.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="tsFrequency">The time stamp frequency</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_GetTimeStampFrequency", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_GetTimeStampFrequency_(int arg0, void* arg1);

        /// <summary>
        /// Gets a list of connected devices and their controllers.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <param name="availableControllers">A list with available controllers</param>
        /// <param name="sizeOfAvailableControllers">The size of the available controllers</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_GetAvailableControllers", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_GetAvailableControllers_(int arg0, void* arg1, void* arg2);

        /// <summary>
        /// Sends a new message.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="messageBufferID">The index of the message buffer to be used</param>
        /// <param name="message">A pointer to the message payload</param>
        /// <param name="messageSize">The size of the message in bytes</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// <para>
        /// The message size MUST NOT be larger than the configured payload size of the message buffer. This can cause unknown behavior!
        /// </para>
        /// <para>
        /// <br />
        /// It is the responsibility of the caller to ensure that the buffer specified does not belong to a currently configured static slot (anything in range [1..n]).
        /// </para>
        /// <para>
        /// Using such buffers for message transmission in dynamic segment will manipulate the behavior of the controller.
        /// </para>
        /// </remarks>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_TransmitMessage", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_TransmitMessage_(int arg0, int arg1, void* arg2, byte arg3);

        /// <summary>
        /// Gets the state of the controller.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="controllerState">The state of the controller</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_GetControllerState", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_GetControllerState_(int arg0, void* arg1);

        /// <summary>
        /// Gets the configuration of a communication controller. The function may be called at any time.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="ccConfig">The configuration data</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_GetControllerConfiguration", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_GetControllerConfiguration_(int arg0, void* arg1);

        /// <summary>
        /// Stops a FlexRay communication controller.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_StopController", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern uint DSFLX_StopController_(int arg0);

        /// <summary>
        /// Stops a FlexRay communication controller.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <returns>The error code</returns>
        public static ErrorCode StopController(int controller) {
            // Only stops the controller; it stays registered until UnRegisterController.
            ErrorCode result = (ErrorCode)DSFLX_StopController_(controller);
            return result;
        }

        /// <summary>
        /// Clears all search extension paths for all hardware vendors.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// The plug-in search path is used to search for and to initialize different FlexRay controllers.
        /// </remarks>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_ClearAllInterfaceSearchExtensions", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern uint DSFLX_ClearAllInterfaceSearchExtensions_(int arg0);

        /// <summary>
        /// Clears all search extension paths for all hardware vendors.
        /// </summary>
        /// <param name="application">The API session handle</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// The plug-in search path is used to search for and to initialize different FlexRay controllers.
        /// </remarks>
        public static ErrorCode ClearAllInterfaceSearchExtensions(int application) {
            // Affects every vendor in the session, unlike ClearInterfaceSearchExtensions, which
            // takes one vendor name.
            ErrorCode result = (ErrorCode)DSFLX_ClearAllInterfaceSearchExtensions_(application);
            return result;
        }

        /// <summary>
        /// Initializes the whole API session.
        /// </summary>
        /// <param name="flexrayControllerCreateTimeout">The create time-out</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// <para>
        /// <br />
        /// After successful call, the DSFlexRayAPI is usable.
        /// </para>
        /// <para>
        /// Please call DSFLX_CloseFlexRayAPI() to clean it up.
        /// </para>
        /// <para>
        /// <br />
        /// Set the create time-out to 0 will completely deactivate the time-out
        /// </para>
        /// <para>
        /// mechanism. This includes the threading model implemented inside the
        /// </para>
        /// <para>
        /// API. Set or use this value at your own risk!
        /// </para>
        /// <para>
        /// <br />
        /// Set the create time-out to 0xFFFFFFFF means that no time-out should happen.
        /// </para>
        /// <para>
        /// The created thread might block for ever!
        /// </para>
        /// <para>
        /// <br />
        /// If the calling application is not able to handle thread creation
        /// </para>
        /// <para>
        /// !!! Be sure that you use timeout mechanism. !!!
        /// </para>
        /// <para>
        /// If not please use DSFLX_STATUS_CALLING_ENTITY_IS_BLOCKED for watching!
        /// </para>
        /// </remarks>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_InitFlexRayApi", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_InitFlexRayApi_(void* arg0);

        /// <summary>
        /// Gets the configuration of a message buffer.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="messageBufferID">The index of the message buffer to configure</param>
        /// <param name="msgBufferCfg">The required configuration</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// <para>
        /// The number of available message buffers
        /// </para>
        /// <para>
        /// depends on the communication interface.
        /// </para>
        /// <para>
        /// Buffer with index <code>(messageBufferID - 1)</code> will be queried.
        /// </para>
        /// </remarks>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_GetMessageBufferConfiguration", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_GetMessageBufferConfiguration_(int arg0, int arg1, void* arg2);

        /// <summary>
        /// Sets overlapping event for a controller. This event is signaled e.g. on state change and of start of cycle.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="event">The Win32 HANDLE with the sync object if API registered for overlapping event notification</param>
        /// <param name="enumEventType">The event type</param>
        /// <returns>The error code</returns>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_SetEventHandle", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_SetEventHandle_(int arg0, void* arg1, int arg2);

        /// <summary>
        /// Sets overlapping event for a controller. This event is signaled e.g. on state change and of start of cycle.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="event">The Win32 HANDLE with the sync object if API registered for overlapping event notification</param>
        /// <param name="enumEventType">The event type</param>
        /// <returns>The error code</returns>
        public static unsafe ErrorCode SetEventHandle(int controller, nint @event, EventType enumEventType) {
            // The handle is passed as a raw pointer; it must stay open while the native side may
            // signal it.
            ErrorCode result = (ErrorCode)DSFLX_SetEventHandle_(controller, (void*)(System.IntPtr)@event, (int)enumEventType);
            return result;
        }

        /// <summary>
        /// Receives the latest FlexRay messages from the controller.
        /// </summary>
        /// <param name="controller">The target FlexRay controller</param>
        /// <param name="messageData">A pointer to the received messageData</param>
        /// <param name="length">The count of received messages</param>
        /// <returns>The error code</returns>
        /// <remarks>
        /// The function allocates and fills a buffer containing the latest messages.
        /// </remarks>
        [DllImport("DSFlexRayApi20.dll", EntryPoint = "DSFLX_ReceiveMessages", CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe uint DSFLX_ReceiveMessages_(int arg0, void* arg1, void* arg2);
    }
}
