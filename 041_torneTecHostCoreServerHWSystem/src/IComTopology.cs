using torneTec.HostCoreServer.SystemConfiguration;
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents a hardware instance in the hardware topology. Scriptable interface to access MIDAS hardware states.
  /// 
  /// </summary>
  [Guid("218746A4-6DB6-4e0e-9311-BF5A831128AB")] // {218746A4-6DB6-4e0e-9311-BF5A831128AB}
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IComTopology
  {
    /// <summary>
    /// Gets the current state of the processor. States include e.g. boot-, error-, idle- and run-state.
    /// </summary>
    /// <returns>Current process state.</returns>
    [DispId(1)]
    ProcessorState ReadProcessorMode();

    /// <summary>
    /// Gets a value indicating whether the platform is present and communicating.
    /// </summary>
    [DispId(2)]
    bool Online {get;}

  }
}
