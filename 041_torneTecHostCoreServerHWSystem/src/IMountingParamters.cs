using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Reads and writes the mounting parameters of a module.
  /// </summary>
  [ComVisible(true)]
  [Guid("340A71B6-064D-405a-B0FE-7154111DE7C9")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IMountingParamters
  {
    /// <summary>
    /// Writes the mounting parameters.
    /// </summary>
    void WriteMountingParameters();

    /// <summary>
    /// Reads the mounting parameters.
    /// </summary>
    void ReadMountingParameters();

    /// <summary>
    /// Makes the mounting parameters read only.
    /// </summary>
    void SetReadOnly();

    /// <summary>
    /// Makes the mounting parameters writeable.
    /// </summary>
    void MakeWriteable();
  }
}
