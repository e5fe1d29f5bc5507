using System.Linq;

namespace torneTec.BusAccess.Can
{
    /// <summary>
    /// Shared numeric limits and rates for the CAN bus API. All members are compile-time constants,
    /// so a changed value only reaches other assemblies when they are rebuilt.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Defines an invalid handle for events.
        /// </summary>
        public const int InvalidEventHandle = 0;

        /// <summary>
        /// Defines an invalid CAN handle.
        /// </summary>
        public const int InvalidCanHandle = -1;

        /// <summary>
        /// Defines the maximum length in characters of returned strings from 
        /// the MID_GET_LAST_ERROR_DESCRIPTION or MID_LIST_HARDWARE_CONFIGURATION command. 
        /// </summary>
        public const int MaxTextLength = 2048;

        /// <summary>
        /// Defines maximum number of simultaneously usable message Ids.
        /// </summary>
        public const int MaxRxQueueSize = 32768;

        /// <summary>
        /// Defines the maximum number of data bytes inside CAN_MESSAGE.
        /// </summary>
        public const int MaxDataLength = 64;

        /// <summary>
        /// Defines the maximum string length of the CAN Server, CAN-Server port, 
        /// and CAN channel names.
        /// </summary>
        public const int MaxNameLength = 256;


        /// <summary>
        /// Defines the standard crystal frequency in Hz for a SJA1000-based design.
        /// </summary>
        public const int CrystalFrequencySJA1000 = 16 * 1000 * 1000;

        /// <summary>
        /// Defines the standard clock frequency in Hz for a SJA1000-based design.
        /// </summary>
        public const int ClockFrequencySJA1000 = 8 * 1000 * 1000;

        /// <summary>
        /// Defines the value to create the CanChipDataMpc565 structure for auto-detection.
        /// </summary>
        public const int SamplePointAutoDetect = 0;


        /// <summary>
        /// Bus bit rates in bits per second, e.g. 500 * 1000 = 500000. Each fits easily in an int;
        /// the highest, 1000 * 1000, is 1000000.
        /// </summary>
        public const int Baudrate100Kbaud = 100 * 1000;        
        public const int Baudrate125Kbaud = 125 * 1000;        
        public const int Baudrate500Kbaud = 500 * 1000;        
        public const int Baudrate50Kbaud  =  50 * 1000;        
        public const int Baudrate1000Kbaud = 1000 * 1000;      
        public const int Baudrate10Kbaud = 10 * 1000;      
        public const int Baudrate20Kbaud = 20 * 1000;      
        public const int Baudrate250Kbaud = 250 * 1000;        
    }
}
