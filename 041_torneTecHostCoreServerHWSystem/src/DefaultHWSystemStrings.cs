using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// String constants used as name identifier or standard GUI strings.
  /// </summary>
  public static class DefaultHWSystemStrings
  {
    /// <summary>
    /// Category name and subtree name for module specific messages in the monitoring
    /// </summary>
    public const string SystemMonitoring = "System Monitoring";

    /// <summary>
    /// Category name and subtree name for error messages of module channels.
    /// </summary>
    public const string SignalMonitoring = "Signal Monitoring";

    /// <summary>
    /// Category name and subtree name for hardware version information.
    /// </summary>
    public const string Version = "Version";

    /// <summary>
    /// Category name for general hardware module information.
    /// </summary>
    public const string Info = "Info";

    /// <summary>
    /// Name of the configuration block containing special data for a specific hwmodule type (eg TRX module).
    /// </summary>
    public const string ModuleType = "ModuleType";


    /// <summary>
    /// Name of the diagnosis block containing pattern of globally handled HW event messages
    /// </summary>
    public const string GlobalErrorPattern = "GlobalErrorPattern";

    /// <summary>
    /// Name of the diagnosis block containing error pattern of channel specific HW event messages
    /// </summary>
    public const string ChannelErrorPattern = "ChannelErrorPattern";

    /// <summary>
    /// Category or block name for general computation node, rack and hardware module information.
    /// </summary>
    public const string General = "General";

    /// <summary>
    /// Key for the configuration ID number of the rack.
    /// </summary>
    public const string ConfigID = "ConfigID";

    /// <summary>
    /// Key for the routing ID number of the rack.
    /// </summary>
    public const string RoutingID = "RoutingID";

    /// <summary>
    /// Key for the "CPU module clock rate" property.
    /// </summary>
    public const string ClockRate = "Clock rate";

    /// <summary>
    /// Key for the "CPU module type" property.
    /// </summary>
    public const string MCType = "MCType";

    /// <summary>
    /// Key for field RamMemSize in MC Modules
    /// </summary>
    public const String RamMemSize = "RamMemSize"; 

    /// <summary>
    /// Key for field FlashMemSize in MC Modules
    /// </summary>
    public const String FlashMemSize = "FlashMemSize";

    /// <summary>
    /// Key for the version of the boot firmware memory.
    /// </summary>
    public const string BootFirmware="BfWver";

    /// <summary>
    /// Key for the version of the application memory.
    /// </summary>
    public const string ApplicationVersion = "ApplVer";

    /// <summary>
    /// Key for the hardware version of the communication processor (IOPL)
    /// </summary>
    public const String IoPLHWVer = "IOPLHWVer";

    /// <summary>
    /// Key for the SysPlVer value.
    /// </summary>
    public const String SysPlVer = "SysPlVer";

    /// <summary>
    /// Key for the chip mask revision.
    /// </summary>
    public const String ChipMaskRev = "ChipMaskRev";

    /// <summary>
    /// Key for field '#Channels' in MC Modules
    /// </summary>
    public const String ChannelCount = "#Channels"; 

    /// <summary>
    /// Key for the "Layer" property of a rack component. This is the distance counted in slots from the outer left.
    /// </summary>
    public const string Layer = "Layer";

    /// <summary>
    /// Key for the DSNumber property of a component.
    /// </summary>
    public const string DSNumber = "DSNumber";

    /// <summary>
    /// Key for the Serial number property of a component.
    /// </summary>
    public const string Serial = "Serial";

    /// <summary>
    /// Key for the "Number of Active Slots" property of a slot carrier board.
    /// </summary>
    public const string SCSlotCount = "#SC Slots";

    /// <summary>
    /// Key for the "Number of processor Slots" property of a slot carrier board.
    /// </summary>
    public const string PSSlotCount = "#PS Slots";

    /// <summary>
    /// Key for the "Number of communication Slots" property of a slot carrier board.
    /// </summary>
    public const string ComSlotCount = "#COM Slots";

    /// <summary>
    /// Key for the "Number of Computation Slots" property of a slot carrier board.
    /// </summary>
    public const string MCSlotCount = "#MC Slots";

    /// <summary>
    /// Key for the "Hardware version" property of a hardware module.
    /// </summary>
    public const string HWVersion = "HWVer";

    /// <summary>
    /// Key for the software version of the mc-module.
    /// </summary>
    public const string SWVersion = "SWVer";

    /// <summary>
    /// Key for the version of the boot firmware.
    /// </summary>
    public const string BfwVersion = "BfwVer";

    /// <summary>
    /// Key for the version of the PIC software on the board.
    /// </summary>
    public const string PicVersion = "PICVer";

    /// <summary>
    /// Key for the version of io-processor firmware
    /// </summary>
    public const string IoPlFwVersion = "IoPlFwVer";

    /// <summary>
    /// Key for the minimal value of the PROFIBUS baudrate of a CP16PROFM module
    /// </summary>
    public const string BaudrateMin = "Baudrate Min";

    /// <summary>
    /// Key for the maximal value of the PROFIBUS baudrate of a CP16PROFM module
    /// </summary>
    public const string BaudrateMax = "Baudrate Max";

    /// <summary>
    /// Key for the PROFIBUS mode mask of a CP16PROFM module.
    /// </summary>
    public const string ModeMask = "Mode Mask";

    /// <summary>
    /// Key for the PROFIBUS transmission type of a CP16PROFM module.
    /// </summary>
    public const string TrxType = "Trx Type";

    /// <summary>
    /// Name of the slot property.
    /// </summary>
    public const String Slot = "Slot";

    /// <summary>
    /// Unit string 
    /// </summary>
    public const String BitPerSec = "bit/s";

    /// <summary>
    /// String constants representing module types.
    /// </summary>
    public static class ModuleTypes
    {
      /// <summary>
      /// Constant for the type string of communication modules.
      /// </summary>
      public const string Com = "COM";
      /// <summary>
      /// Constant for the type string of supply modules.
      /// </summary>
      public const string Supply = "SUP";

      /// <summary>
      /// Constant for the type string of ProcessorModules
      /// </summary>
      public const String PS = "PS";

      /// <summary>
      /// Constant for the type string of slot carrier and computation modules.
      /// </summary>
      public const string System = "System";
    }

    /// <summary>
    /// Key for the VariantVer value in I/O module blocks.
    /// </summary>
    public const string VariantVer = "VariantVer";

    /// <summary>
    /// Name of the block containing information about precision mounting of a module. 
    /// </summary>
#pragma warning disable 436 // shadow
    public const string MountingParameters = "Mounting Parameters";
#pragma warning restore 436
    
  }
}
