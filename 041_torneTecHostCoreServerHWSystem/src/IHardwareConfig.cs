using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Reads and writes the hardware configuration.
  /// </summary>
  [ComVisible(true)]
  [Guid("F1AB6E69-3BA0-4b01-B4AA-ACFA0C4B82D6")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IHardwareConfig
  {
    /// <summary>
    /// Reads the configuration from the hardware.
    /// </summary>
    [DispId(1)]
    void ReadConfiguration();

    /// <summary>
    /// Writes the configuration to the hardware.
    /// </summary>
    [DispId(2)]
    void WriteConfiguration();
  }
}
