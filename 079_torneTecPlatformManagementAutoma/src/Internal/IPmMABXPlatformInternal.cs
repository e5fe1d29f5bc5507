/*
 * Declares the MABX platform surface named IPmMABXPlatform, which adds three read-only sub-objects
 * to the ten bases listed in the attribute. Two of those bases, IPmMeasurementPlatform and
 * IPmRealTimeApplicationSupportingPlatform, are declared in this document. Callers reach memory
 * sizes and board readings through MemoryInfo and BoardDetails, whose public names match the
 * IPmMABXMemoryInfoInternal and IPmMABXBoardDetailsInternal attributes.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmMABXPlatformInternal Interface (RCP Device)
    /// </summary>
    [Description("IPmMABXPlatformInternal Interface (RCP Device)")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmMABXPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfacesAttribute("IPmBasePlatform", "IPmVariableDescriptionSupportingPlatform", "IPmCalibrationPlatform", "IPmMeasurementPlatform", "IPmRealTimeApplicationSupportingPlatform", "IPmFlightRecorderSupportingPlatform", "IPmFlashRealTimeApplicationSupportingPlatform", "IPmIOPlatformSupportingPlatform", "IPmHotPlugPlatform", "IPmInventoryInformationSupportingPlatform")]
    public interface IPmMABXPlatformInternal
    {
        /// <summary>
        /// All three members are get-only, so the sub-objects cannot be replaced through this
        /// interface.
        /// </summary>
        IPmMABXGeneralSettings GeneralSettings { get; }
        IPmMABXMemoryInfo MemoryInfo { get; }
        IPmMABXBoardDetails BoardDetails { get; }
    }
}
