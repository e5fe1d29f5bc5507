/*
 * Holds CAN bit timing: a writable baud rate and sample count, two register bytes that are set
 * together, and read-only timing values.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANSettingsInternal
    {
        int BaudRate { [Description("")] get; set; }
        byte BTR0 { [Description("")] get; }
        byte BTR1 { [Description("")] get; }
        /// <summary>
        /// The two register bytes are set in one call and read back through read-only properties,
        /// so neither can be changed on its own.
        /// </summary>
        void SetBitTimingRegister(byte BTR0, byte BTR1);
        CANSampleCount Samples { [Description("")] get; set; }
        int SamplePoint { [Description("")] get; }
        int NominalBitTime { [Description("")] get; }
        int Prescaler { [Description("")] get; }
        int SynchronizationJumpWidth { [Description("")] get; }
        int BitTimeSegment1 { [Description("")] get; }
        int BitTimeSegment2 { [Description("")] get; }
    }
}
