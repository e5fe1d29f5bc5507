/*
 * Reports three read-only memory sizes, each an int: L2 cache, global RAM and flash EPROM.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// ComVisible(false) hides this declaration from COM.
    /// </summary>
    [ComVisible(false)]
    [Description("IPmDS1005MemoryInfo Interface")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmDS1005MemoryInfo", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1005MemoryInfoInternal
    {
        int L2CacheSize { get; }
        int GlobalRAMSize { get; }
        int FlashEPROMSize { get; }
    }
}
