using System;
namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Class providing string keys for hardware module specific data.
  /// </summary>
  public static class HWModuleData
  {
    /// <summary>
    /// Number of the hardware module.
    /// </summary>
    public const string DSNumber = "Info\\DSNumber";

    /// <summary>
    /// Slot number.
    /// </summary>
    public const string Slot = "Info\\Slot";

    /// <summary>
    /// Serial number.
    /// </summary>
    public const string SerialNumber = "Info\\Serial";

    /// <summary>
    /// Version of the hardware.
    /// </summary>
    public const string HWVersion = "Version\\HWVer";

    /// <summary>
    /// Version of the software.
    /// </summary>
    public const string SWVersion = "Version\\SWVer";

    /// <summary>
    /// Version of the boot firmware.
    /// </summary>
    public const string BfWVersion = "Version\\BfWVer";

    /// <summary>
    /// Variant version
    /// </summary>
    public const string VariantVersion = "Info\\VariantVer";

    /// <summary>
    /// Number of channels
    /// </summary>
    public const string ChannelCount = "Info\\#Channels";

    /// <summary>
    /// Type of the hardware module.
    /// </summary>
    public const string ModuleType = "Info\\ModuleType";

    /// <summary>
    /// Minimal value of the PROFIBUS baudrate of a CAN16PROFM module.
    /// </summary>
    public const string BaudrateMin = "Info\\Baudrate Min";

    /// <summary>
    /// Maximal value of the PROFIBUS baudrate of a CAN16PROFM module.
    /// </summary>
    public const string BaudrateMax = "Info\\Baudrate Max";

    /// <summary>
    /// PROFIBUS mode mask of of a CAN16PROFM module
    /// </summary>
    public const string ModeMask = "Info\\Mode Mask";

    /// <summary>
    /// PROFIBUS transmission type of a CAN16PROFM module
    /// </summary>
    public const string TrxType = "Info\\Trx Type";

    /// <summary>
    /// Key for the VariantVer value in I/O module blocks.
    /// </summary>
    public const string VariantVer = "Info\\VariantVer";

    /// <summary>
    /// Key for the software version of the mc-module.
    /// </summary>
    public const string MicroControllerVersion = "Version\\MicroControllerVersion";

    /// <summary>
    /// Key for the version of the Platform software of the communication processor (IOPL)
    /// </summary>
    public const string PLVersion = "Version\\PLVer";

  }
}
