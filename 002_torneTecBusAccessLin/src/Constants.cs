/*
 * Size limits for the LIN wrapper's text and data buffers, plus a value marking an undefined frame
 * ID.
 */
namespace torneTec.BusAccess.Lin
{
    public class Constants
    {
        public const int MaxBusDataLength = 160;
        /// <summary>
        /// GetChannelInformation, GetErrorText and GetLastVendorSpecificError fill their output
        /// strings with this many spaces, and the text read back is capped at this length.
        /// </summary>
        public const int MaxTextLength = 2048;
        public const int MaxDataLength = 8;
        public const int MaxNameLength = 256;

        // Frame IDs
        public const int UndefinedFrameId = 255;
    }
}
