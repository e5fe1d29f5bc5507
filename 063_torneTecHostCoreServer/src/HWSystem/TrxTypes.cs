/*
 * Flag sets for transceiver kinds and transceiver operating modes that can be combined with
 * bitwise OR.
 */
using System;

namespace torneTec.HostCoreServer.HWSystem
{
    [Flags]
    public enum TrxType
    {
        /// <summary>
        /// LSCan and HSCan share bit 0x00010000, so LSCan | HSCan is 0x00010003.
        /// </summary>
        LSCan = 0x00010001,
        HSCan = 0x00010002,
        Uart = 0x00020000,
        Lin = 0x00040000,
        K_Line = 0x00080000,
        None = 0
    }

    [Flags]
    public enum TrxModes
    {
        Normal = 0x00000001,
        Sleep = 0x00000002,
        GotoSleep = 0x00000004,
        Standby = 0x00000008,
        ListenOnly = 0x00000010,
        PowerUp = 0x00000020
    }
}
