/*
 * Configures CCP checksum calculation: the algorithm, the path to a checksum DLL, a maximum block
 * size and an on/off switch.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPChecksumCalculation", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPChecksumCalculationInternal
    {
        CCPChecksumCalculationType Algorithm { [Description("")] get; set; }
        /// <summary>
        /// All four properties are writable, and UseChecksumCalculation is a plain bool, so the
        /// others stay settable while it is false.
        /// </summary>
        string ChecksumDLLFullPath { [Description("")] get; set; }
        int MaximumBlockSize { [Description("")] get; set; }
        bool UseChecksumCalculation { [Description("")] get; set; }
    }
}
