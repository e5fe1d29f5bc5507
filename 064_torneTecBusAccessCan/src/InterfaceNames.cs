namespace torneTec.BusAccess.Can
{
    /// <summary>
    /// Class InterfaceNames.
    /// </summary>
    public class InterfaceNames
    {
        /// <summary>
        /// Unknown interface
        /// </summary>
        public const string Unknown = "Unknown interface";

        /// <summary>
        /// DCI-CAN2
        /// </summary>
        public const string TornetecDCICAN2 = "DCI-CAN2";

        /// <summary>
        /// DCI-CAN/LIN1
        /// </summary>
        public const string TornetecDCICANLIN1 = "DCI-CAN/LIN1";

        /// <summary>
        /// DCI-CAN1
        /// </summary>
        public const string TornetecDCICAN1 = "DCI-CAN1";

        /// <summary>
        /// Calibration Hub
        /// </summary>
        public const string TornetecCalibrationHub = "Calibration Hub";

        /// <summary>
        /// FlexCard Cyclone II
        /// </summary>
        public const string EberspaecherFlexCardCycloneII = "FlexCard Cyclone II";

        /// <summary>
        /// FlexCard Cyclone II SE
        /// </summary>
        public const string EberspaecherFlexCardCycloneIISE = "FlexCard Cyclone II SE";

        /// <summary>
        /// FlexCard USB
        /// </summary>
        public const string EberspaecherFlexCardUSB = "FlexCard USB";

        /// <summary>
        /// LAPcan
        /// </summary>
        public const string KvaserLAPcan = "LAPcan";

        /// <summary>
        /// Leaf family
        /// </summary>
        public const string KvaserLeafFamily = "Leaf";

        /// <summary>
        /// Memorator Professional
        /// </summary>
        /// <remarks>
        /// CAN interfaces of Kvaser VCIs
        /// </remarks>
        public const string KvaserMemoratorProfessional = "Memorator Professional";

        /// <summary>
        /// USBcan II
        /// </summary>
        public const string KvaserUSBcanII = "USBcan II";

        /// <summary>
        /// USBcan Professional
        /// </summary>
        public const string KvaserUSBcanProfessional = "USBcan Professional";

        /// <summary>
        /// PCAN-miniPCIe FD
        /// </summary>
        /// <remarks>
        /// CAN interfaces of PEAK 
        /// </remarks>
        public const string PCANminiPCIeFD = "PCAN-miniPCIe FD";

        /// <summary>
        /// CANcardXL
        /// </summary>
        /// <remarks>
        /// CAN interface of Vector VCIs
        /// </remarks>
        public const string VectorCANcardXL = "CANcardXL";

        /// <summary>
        /// CANcardXLe
        /// </summary>
        public const string VectorCANcardXLe = "CANcardXLe";

        /// <summary>
        /// CANcaseXL
        /// </summary>
        /// <remarks>
        /// CAN interface of Vector VCIs
        /// </remarks>
        public const string VectorCANcaseXL = "CANcaseXL";

        /// <summary>
        /// VN1610
        /// </summary>
        public const string VectorVN1610 = "VN1610";

        /// <summary>
        /// VN1611
        /// </summary>
        public const string VectorVN1611 = "VN1611";

        /// <summary>
        /// VN1630
        /// </summary>
        /// <remarks>
        /// CAN interface of Vector VCIs
        /// </remarks>
        public const string VectorVN1630 = "VN1630";

        /// <summary>
        /// VN1640
        /// </summary>
        public const string VectorVN1640 = "VN1640";

        /// <summary>
        /// VN5610
        /// </summary>
        public const string VectorVN5610 = "VN5610";

        /// <summary>
        /// VN5610A
        /// </summary>
        public const string VectorVN5610A = "VN5610A";

        /// <summary>
        /// VN7600
        /// </summary>
        /// <remarks>
        /// CAN interface of Vector VCI
        /// </remarks>
        public const string VectorVN7600 = "VN7600";

        /// <summary>
        /// VN8900
        /// </summary>
        public const string VectorVN8900 = "VN8900";

        /// <summary>
        /// Virtual
        /// </summary>
        /// <remarks>
        /// Virtual interface of a VCI
        /// </remarks>
        public const string Virtual = "Virtual";
    }
}
