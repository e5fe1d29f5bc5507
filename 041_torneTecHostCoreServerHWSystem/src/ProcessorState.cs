using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents bit masks for processor states of a Platform.
  /// ProcessorState is a flags enumeration because the processor can be in more than one state at one
  /// time, for example the update bit of the firmware is independent of the processor state. The
  /// AllStates constant can be used to access the firmware version information independent on the
  /// processor state.
  /// </summary>
  /// <seealso cref="IProcessor">IProcessor.Mode</seealso>
  [Guid("DBE25B9F-E2C6-400a-8B98-B4B45A4D1D3D")] // {DBE25B9F-E2C6-400a-8B98-B4B45A4D1D3D}
  [ComVisible(true)]
  [System.FlagsAttribute]
  public enum ProcessorState
  {
    /// <summary>
    /// Processor is in boot state.
    /// </summary>
    BootState = 0x00,

    /// <summary>
    /// Processor is in idle state.
    /// </summary>
    IdleState = 0x01,

    /// <summary>
    /// Processor is in sleep state (IOProzessor only).
    /// </summary>
    SleepState = 0x02,

    /// <summary>
    /// Processor is in flash/current mode.
    /// </summary>
    FlashRunState = 0x04,

    /// <summary>
    /// Processor is in ram run state.
    /// </summary>
    RamRunState = 0x08,

    /// <summary>
    /// Processor is in startup state.
    /// </summary>
    StartupState = 0x10,

    /// <summary>
    /// Processor is in error state due to internal error as listed in the log file.
    /// </summary>
    ErrorState = 0x20,

    /// <summary>
    /// State write-protected (IOProzessor only).
    /// </summary>
    StateReduced = 0x40,

    /// <summary>
    /// Processor is in state update mode.
    /// Corresponding firmware bit is independent of processor state.
    /// </summary>
    StateUpdate = 0x80,

    /// <summary>
    /// All processor states. Used to read the latest firmware version information from the
    /// processor.
    /// </summary>
    /// <seealso cref="InfoBlock.Invalidate">IInfoBlock.Invalidate</seealso>
    AllStates = 0xFF,

    /// <summary>
    /// Processor runs an application (ram run state).
    /// </summary>
    App = RamRunState,

    /// <summary>
    /// Processor is initialized and idle.
    /// </summary>
    Initialized = IdleState
  }
}
