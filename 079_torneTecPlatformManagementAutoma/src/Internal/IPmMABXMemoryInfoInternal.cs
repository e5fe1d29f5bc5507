/*
 * Declares read-only memory sizes for the MABX platform, named IPmMABXMemoryInfo and returned by
 * IPmMABXPlatformInternal.MemoryInfo. ComVisible(false) keeps this .NET interface itself out of
 * COM type export.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmMABXMemoryInfo Interface
    /// </summary>
    [Description("IPmMABXMemoryInfo Interface")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmMABXMemoryInfo", ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(false)]
    public interface IPmMABXMemoryInfoInternal
    {
        /// <summary>
        /// No unit is fixed by this declaration for any of the three sizes.
        /// </summary>
        int GlobalRamSize { get; }
        int LocalRamSize { get; }
        int FlashEPromSize { get; }
    }
}
