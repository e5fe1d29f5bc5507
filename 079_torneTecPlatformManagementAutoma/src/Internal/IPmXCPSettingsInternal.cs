/*
 * Declares the root of the XCP settings tree, returned by IPmXCPonCANPlatformInternal.XCPSettings.
 * Seed and key, checksum calculation and the advanced block are get-only sub-objects, and
 * QuickStart is the only read-write value here.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPSettingsInternal
    {
        IPmXCPSeedAndKeySettings SeedAndKeySettings
        {
            [Description("")]
            get;
        }

        IPmXCPChecksumCalculation ChecksumCalculation
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// IPmXCPMethodsInternal declares PrepareECUForQuickStart and ClearQuickStartConfiguration
        /// as separate calls, and this flag is not tied to them in the declaration.
        /// </summary>
        bool QuickStart
        {
            [Description("")]
            get;
            set;
        }

        IPmXCPSettingsAdvanced Advanced
        {
            [Description("")]
            get;
        }
    }
}
