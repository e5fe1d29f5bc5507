namespace torneTec.BusAccess.Can
{
   
   /// <summary>
   /// Display names of supported interfaces, as strings. They are matched against GetInterfaceName
   /// results, so the text must match the library's exactly.
   /// </summary>
   public class InterfaceNames
   {
      /// <summary>
      /// Name of the torneTec CAN Interface (DCI-CAN1)
      /// </summary>
      public const string TornetecDciCan1 = "torneTec CAN Interface";

      /// <summary>
      /// Name of the torneTec CAN Interface 2 (DCI-CAN2)
      /// </summary>
      public const string TornetecDciCan2 = "torneTec CAN Interface 2";

      /// <summary>
      /// Name of the torneTec CAN/LIN Interface (DCI-CANLIN1)
      /// </summary>
      public const string TornetecDciCanLin1 = "torneTec CAN/LIN Interface";

      /// <summary>
      /// Name of the torneTec Calibration Hub
      /// </summary>
      public const string TornetecCalibrationHub = "Calibration Hub";

      /// <summary>
      /// Name of the torneTec virtual CAN interface
      /// </summary>
      public const string TornetecVirtualInterface = "Virtual CAN (torneTec)";

      /// <summary>
      /// Name of the Vector CANcardXL interface
      /// </summary>
      public const string VectorCANcardXL = "Vector CANcardXL";

      /// <summary>
      /// Name of the Vector CANcardXLe interface
      /// </summary>
      public const string VectorCANcardXLe = "Vector CANcardXLe";

      /// <summary>
      /// Name of the Vector CANcaseXL interface
      /// </summary>
      public const string VectorCANcaseXL = "Vector CANcaseXL";

      /// <summary>
      /// Name of the Vector VN7600 interface
      /// </summary>
      public const string VectorVN7600 = "Vector VN7600";

      /// <summary>
      /// Name of the Vector VN1610 interface
      /// </summary>
      public const string VectorVN1610 = "Vector VN1610";

      /// <summary>
      /// Name of the Vector VN1611 interface
      /// </summary>
      public const string VectorVN1611 = "Vector VN1611";

      /// <summary>
      /// Name of the Vector VN1630 interface
      /// </summary>
      public const string VectorVN1630 = "Vector VN1630";

      /// <summary>
      /// Name of the Vector VN1640 interface
      /// </summary>
      public const string VectorVN1640 = "Vector VN1640";

      /// <summary>
      /// Name of the Vector VN8900 interface
      /// </summary>
      public const string VectorVN8900 = "Vector VN8900";

      /// <summary>
      /// Name of the Vector VN5610 interface
      /// </summary>
      public const string VectorVN5610 = "Vector VN5610";

      /// <summary>
      /// Name of the Vector unknown interface
      /// </summary>
      public const string VectorUnknownInterface = "Unknown Vector interface";

      /// <summary>
      /// Name of the Vector virtual CAN interface
      /// </summary>
      public const string VectorVirtualInterface = "Virtual CAN (Vector)";

      /// <summary>
      /// Name of the USBcan II interface
      /// </summary>
      public const string KvaserUSBcanII = "Kvaser USBcan II";

      /// <summary>
      /// Name of the Leaf Family interface
      /// </summary>
      public const string KvaserLeafFamily = "Kvaser Leaf Family";

      /// <summary>
      /// Name of the Virtual CAN interface
      /// </summary>
      public const string KvaserVirtualInterface = "Virtual CAN (Kvaser)";

      /// <summary>
      /// Name of the Kvaser USBcan Professional interface
      /// </summary>
      public const string KvaserUSBcanProfessional = "Kvaser USBcan Professional";

      /// <summary>
      /// Name of the Kvaser Memorator Professional interface
      /// </summary>
      public const string KvaserMemoratorProfessional = "Kvaser Memorator Professional";

      /// <summary>
      /// Name of the Kvaser LAPcan interface
      /// </summary>
      public const string KvaserLAPcan = "Kvaser LAPcan";
   }
}
