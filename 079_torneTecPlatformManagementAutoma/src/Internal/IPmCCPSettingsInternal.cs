/*
 * Gathers the CCP settings: version, master and slave identifiers, station address, checksum, seed
 * and key, quick start and the advanced group.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPSettingsInternal
    {
        string CCPVersion { [Description("")] get; }
        /// <summary>
        /// The two identifiers are read-only references, but each IPmCANIdentifier has a settable
        /// Value and Extended, so they are changed in place.
        /// </summary>
        IPmCANIdentifier MasterIdentifier { [Description("")] get; }
        IPmCANIdentifier SlaveIdentifier { [Description("")] get; }
        int StationAddress { [Description("")] get; set; }
        IPmCCPChecksumCalculation ChecksumCalculation { [Description("")] get; }
        IPmCCPSeedAndKeySettings SeedAndKeySettings { [Description("")] get; }
        bool QuickStart { [Description("")] get; set; }
        IPmCCPSettingsAdvanced Advanced { [Description("")] get; }
    }
}
