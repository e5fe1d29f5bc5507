/*
 * Declares the RapidPro platform named IPmRapidProPlatform, which shares IPmMeInterfaceSelection
 * with the IO variant. It lists calibration, memory segment and image support among its eight
 * bases, and its own members are only the interface selection and general settings.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmRapidProPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfacesAttribute("IPmBasePlatform", "IPmVariableDescriptionSupportingPlatform", "IPmCalibrationPlatform", "IPmMeasurementPlatform", "IPmMemorySegmentSupportingPlatform", "IPmImageSupportingPlatform", "IPmHotPlugPlatform", "IPmRapidProHardwareInformationInternal")]
    public interface IPmRapidProPlatformInternal
    {
        IPmMeInterfaceSelection InterfaceSelection { [Description("")] get; }
        IPmRapidProGeneralSettings GeneralSettings { [Description("")] get; }
    }
}
