/*
 * Describes the DS1005 platform. Net client and connection type are settable, while memory info,
 * general settings and board details are read-only objects.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Nine bases are listed by name, covering calibration, measurement, real-time and flash
    /// applications, flight recording, IO, variable descriptions and inventory.
    /// </summary>
    [Description("IPmDS1005PlatformInternal Interface")]
    [BaseInterfaces(new string[] { "IPmBasePlatform",
                    "IPmCalibrationPlatform",
                    "IPmMeasurementPlatform",
                    "IPmRealTimeApplicationSupportingPlatform",
                    "IPmFlashRealTimeApplicationSupportingPlatform",
                    "IPmFlightRecorderSupportingPlatform",
                    "IPmIOPlatformSupportingPlatform",
                    "IPmVariableDescriptionSupportingPlatform",
                    "IPmInventoryInformationSupportingPlatform" })]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmDS1005Platform", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1005PlatformInternal
    {
        string NetClient { get; set; }
        InterfaceConnectionType ConnectionType { get; set; }
        IPmDS1005MemoryInfo MemoryInfo { get; }
        IPmDS1005GeneralSettings GeneralSettings { get; }
        IPmDS1005BoardDetails BoardDetails { get; }
    }
}
