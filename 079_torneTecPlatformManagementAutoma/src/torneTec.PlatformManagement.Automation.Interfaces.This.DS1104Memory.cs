/*
 * Reports the board's flash EPROM and global RAM sizes as read-only signed 32-bit integers from
 * the board-specific internal interface.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1104MemoryInfo
    {
        [MethodOrigin(typeof(IPmDS1104MemoryInfoInternal))]
        int FlashEPROMSize { get; }

        [MethodOrigin(typeof(IPmDS1104MemoryInfoInternal))]
        int GlobalRAMSize { get; }
    }
}
