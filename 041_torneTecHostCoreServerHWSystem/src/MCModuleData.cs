using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Class providing string keys for computation node specific data such as Version numbers.
  /// For more string keys see <see cref="HWModuleData" />
  /// </summary>
  public static class MCModuleData
  {
    /// <summary>
    /// Dual Serialnumber of the MC-Module
    /// </summary>
    public const String DSNumber = "Info\\DSNumber";

    /// <summary>
    /// Serial number of the module
    /// </summary>
    public const String SerialNumber = "Info\\Serial";

    /// <summary>
    /// Hardware version of the MC-Module
    /// </summary>
    public const String HWVersion = "Version\\HWVer";

    /// <summary>
    /// Software version of the MC-Module
    /// </summary>
    public const String SWVersion = "Version\\SWVer";

    /// <summary>
    /// Firmware version of the Bootloader on the MC-Module
    /// </summary>
    public const String BfWVersion = "Version\\BfWVer";

    /// <summary>
    /// variant version of the MC-Module
    /// </summary>
    public const String VariantVersion = "Info\\VariantVer";

    /// <summary>
    /// ModuleType of the MC-Module
    /// </summary>
    public const String ModuleType = "Info\\ModuleType";

    /// <summary>
    /// Overall number of all channels within the MC-Module
    /// </summary>
    public const String ChannelCount = "Info\\#Channels";

    /// <summary>
    /// The clock rate in Hz of the MicroComputation unit the module is based on
    /// </summary>
    public const String ClockRate = "Info\\Clock rate";

    /// <summary>
    /// Type of the host computation unit (CPU)
    /// </summary>
    public const String MCType = "Info\\MCType";

    /// <summary>
    /// The maximum number of 8-bit bytes the respective module may make use of in 8 bit code context
    /// </summary>
    public const String RamMemSize = "Info\\RamMemSize";

    /// <summary>
    /// The maximum number of 8-bit bytes the respective module may make use of in 8 bit code context
    /// </summary>
    public const String FlashMemSize = "Info\\FlashMemSize";

    /// <summary>
    /// Name of the version־information-block of the Host-Com Unit (HWBoard) (<seealso cref="IProcessor"/>).
    /// The block and each attribute might not be present.
    /// </summary>
    /// <remarks>Used for communication with host computer, e.g. MIDAS runtime environment.</remarks>
    public const String ApplicationVersion = "Version\\ApplVer";

    /// <summary>
    /// Value for field IOPLHWVer, HWbord module
    /// </summary>
    public const String IoPlHWVersion = "Version\\IOPLHWVer";

    /// <summary>
    /// Value for field IOPLVer, HWbord module, usage of PowerPC_Bootloader !! deprecated, use const PLVersion instead
    /// </summary>
    public const String IoPLVersion = "Version\\IoPLVer";

    /// <summary>
    /// Value for field SysPlVer, HWbord module
    /// </summary>
    public const String SysPlVersion = "Version\\SysPlVer";
  }
}
