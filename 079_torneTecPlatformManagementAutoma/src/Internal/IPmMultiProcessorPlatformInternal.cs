/*
 * Declares the multiprocessor platform surface named IPmMultiProcessorPlatform. It adds only
 * GeneralSettings to four listed bases: base platform, calibration, measurement and real-time
 * application support. Unlike the MABX and RapidPro platforms, it lists no variable-description or
 * hot-plug base.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmMultiProcessorPlatformInternal Interface
    /// </summary>
    [Description("IPmMultiProcessorPlatformInternal Interface")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmMultiProcessorPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfacesAttribute("IPmBasePlatform", "IPmCalibrationPlatform", "IPmMeasurementPlatform", "IPmRealTimeApplicationSupportingPlatform")]
    public interface IPmMultiProcessorPlatformInternal
    {
        IPmMultiprocessorGeneralSettings GeneralSettings { get; }
    }
}
