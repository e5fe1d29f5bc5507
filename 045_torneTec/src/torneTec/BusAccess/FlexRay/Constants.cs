/*
 * Fixed limits and sentinel values for the FlexRay API wrappers, some of which cap how much text
 * they read back.
 */
namespace torneTec.BusAccess.FlexRay {

    /// <summary>
    /// Contains constants of the DsFlexRayApi20.
    /// </summary>
    public class Constants {

        // Fields
        public const int DS_FLX_ERROR_STRING_LENGTH = 1024;
        public const int DS_FLX_MAX_CONTROLLERS = 10;
        public const int DS_FLX_MAX_FRAME_LEN = 254;
        /// <summary>
        /// Read-back cap in GetSerialNumber.
        /// </summary>
        public const int DS_FLX_MAX_HW_STRING = 256;
        public const int DS_FLX_MAX_NUM_RECEIVE_MSG = 32768;
        public const int DS_FLX_MAX_NUM_RECEIVE_MSG_VECTOR = 1000;
        /// <summary>
        /// Read-back cap in GetUserString.
        /// </summary>
        public const int DS_FLX_MAX_STRING_LEN = 64;
        public const long DS_FLX_INVALID_HANDLE = -1L;
        public const int DS_FLX_CONTROLLER_BUSY = 1;
    }
}
