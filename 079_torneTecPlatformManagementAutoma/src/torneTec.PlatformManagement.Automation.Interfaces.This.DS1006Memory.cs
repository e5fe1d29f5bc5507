/*
 * Reports three memory sizes of the board as read-only signed 32-bit integers, all taken from the
 * board-specific internal interface.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1006MemoryInfo
    {
        [MethodOrigin(typeof(IPmDS1006MemoryInfoInternal))]
        int L2CacheSize { get; }

        [MethodOrigin(typeof(IPmDS1006MemoryInfoInternal))]
        int GlobalRAMSize { get; }

        [MethodOrigin(typeof(IPmDS1006MemoryInfoInternal))]
        int FlashEPROMSize { get; }
    }
}
