/*
 * Interface model names as string constants, grouped under their vendors, with an "Unknown
 * interface" fallback.
 */
namespace torneTec.BusAccess.Lin
{
    public class InterfaceNames
    {
        public const string Unknown = "Unknown interface";

        /// <summary>
        /// torneTec
        /// </summary>
        public const string TornetecDCICANLIN1 = "DCI-CAN/LIN1";

        /// <summary>
        /// Kvaser
        /// </summary>
        public const string KvaserLAPcan = "LAPcan";
        public const string KvaserLeafLIN = "Leaf LIN";

        /// <summary>
        /// Vector
        /// </summary>
        public const string VectorCANcardXL = "CANcardXL";
        /// <summary>
        /// "CANcardXL" is a prefix of "CANcardXLe", so matching by prefix or StartsWith would treat
        /// the two interfaces as the same; compare whole strings.
        /// </summary>
        public const string VectorCANcardXLe = "CANcardXLe";
        public const string VectorCANcaseXL = "CANcaseXL";
        public const string VectorVN1611 = "VN1611";
        public const string VectorVN1630 = "VN1630";
        public const string VectorVN1640 = "VN1640";
        public const string VectorVN8900 = "VN8900";
    }
}
