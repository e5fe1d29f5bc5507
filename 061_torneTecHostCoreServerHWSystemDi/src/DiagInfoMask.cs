using System;

namespace torneTec.HostCoreServer.HWSystem.Diagnose
{
  //
  // bitmask for Diag-Info for PDS and GlobOp (valid for Messages 0xe04 and 0xe05)
  //
  [Flags]
  internal enum DiagInfoMask
  {
    None = 0,
    Prio1 = 0x01,
    Prio2 = 0x02,
    InfoAvailable = 0x80,
    /// <summary>
    /// DiagnoseAvailable is set when either priority bit is set; InfoAvailable is separate.
    /// </summary>
    DiagnoseAvailable = Prio1 | Prio2
  }
}
