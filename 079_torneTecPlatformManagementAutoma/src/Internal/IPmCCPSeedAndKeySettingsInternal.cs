/*
 * Stores three DLL paths for seed and key handling, one each for CAL, DAQ and PGM; all are
 * readable and writable.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPSeedAndKeySettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPSeedAndKeySettingsInternal
    {
        string SeedAndKeyCALDLLFullPath { [Description("")] get; set; }
        string SeedAndKeyDAQDLLFullPath { [Description("")] get; set; }
        string SeedAndKeyPGMDLLFullPath { [Description("")] get; set; }
    }
}
