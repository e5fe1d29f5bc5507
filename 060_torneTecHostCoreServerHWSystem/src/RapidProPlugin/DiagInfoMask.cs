/*
 * Bit flags of a module's diagnostic info mask; DiagnoseAvailable combines both priority bits.
 */
using System;

namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin
{
    [Flags]
    enum DiagInfoMask
    {
        None = 0,

        Prio1 = (1 << 0),
        Prio2 = (1 << 1),

        InfoAvailable = (1 << 7),

        DiagnoseAvailable = (Prio1 | Prio2)
    }
}
