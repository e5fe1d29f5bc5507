using System;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Class providing string keys for board specific data.
  /// </summary>
  public static class BoardData
  {
    /// <summary>
    /// Name of the board
    /// </summary>
    public const string Name = "General\\Name";

    /// <summary>
    /// Rack layer of the board 
    /// </summary>
    public const string Layer = "General\\Layer";

    /// <summary>
    /// Number of the board
    /// </summary>
    public const string DSNumber = "General\\DSNumber";

    /// <summary>
    /// Serial number of the board
    /// </summary>
    public const string SerialNo = "General\\Serial";

    /// <summary>
    /// Number of slots for host computation modules
    /// </summary>
    public const string SCSlotCount = "General\\#SC Slots";

    /// <summary>
    /// Number of slots for processor modules
    /// </summary>
    public const string PSSlotCount = "General\\#PS Slots";

    /// <summary>
    /// Number of slots for communication modules
    /// </summary>
    public const string COMSlotCount = "General\\#COM Slots";

    /// <summary>
    /// Number of slots for micro computation modules
    /// </summary>
    public const string MCSlotCount = "General\\#MC Slots";

    /// <summary>
    /// Hardware version of the board
    /// </summary>
    public const string HWVersion = "Version\\HWVer";

    /// <summary>
    /// Version of the PIC software
    /// </summary>
    public const string PICVersion = "Version\\PICVer";

    /// <summary>
    /// Hardware version of the board
    /// </summary>
    public const string MCHWVersion = "Version\\Ver";

    /// <summary>
    /// Version of the boot loader of the micro controller
    /// </summary>
    public const string MCBfwVersion = "Version\\BfwVer";

    /// <summary>
    /// Version of the firmware for the communication processor
    /// </summary>
    public const string IoPlFWVersion="Version\\IoPlFwVer";

    /// <summary>
    /// Hardware version of the communication module
    /// </summary>
    public const string IoPlHWVersion="Version\\IoPlHwVer";
  }
}
