/*
 * Declares the XCPonCAN platform named IPmXCPonCANPlatform. Its nine listed bases bring in
 * calibration, measurement, memory segments, images, hot plug, the XCP action methods and XCP ECU
 * information. Its own five get-only members reach CAN interface selection, CAN settings, XCPonCAN
 * settings, the shared XCP settings tree and general settings.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPonCANPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfacesAttribute("IPmBasePlatform", "IPmVariableDescriptionSupportingPlatform", "IPmCalibrationPlatform", "IPmMeasurementPlatform", "IPmMemorySegmentSupportingPlatform", "IPmImageSupportingPlatform", "IPmHotPlugPlatform", "IPmXCPMethodsInternal", "IPmXCPECUInformationInternal")]
    public interface IPmXCPonCANPlatformInternal
    {
        IPmCANInterfaceSelection InterfaceSelection { [Description("")] get; }
        IPmCANSettings CANSettings { [Description("")] get; }
        IPmXCPonCANSettings XCPonCANSettings { [Description("")] get; }
        IPmXCPSettings XCPSettings { [Description("")] get; }
        IPmXCPonCANGeneralSettings GeneralSettings { [Description("")] get; }
    }
}
