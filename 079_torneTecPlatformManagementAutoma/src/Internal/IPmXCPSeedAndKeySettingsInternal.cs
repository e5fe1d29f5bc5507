/*
 * Holds only the read-write full path of a seed and key DLL, reached through
 * IPmXCPSettings.SeedAndKeySettings. The path is a plain string and is not checked by this
 * declaration.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPSeedAndKeySettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPSeedAndKeySettingsInternal
    {
        string SeedAndKeyDLLFullPath
        {
            [Description("")]
            get;
            set;
        }
    }
}
