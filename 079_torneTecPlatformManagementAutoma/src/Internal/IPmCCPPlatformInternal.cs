/*
 * Describes the CCP platform. It adds interface selection, CAN settings, CCP settings and general
 * settings to a long list of bases.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Nine bases are listed by name, among them the CCP methods and ECU information declarations
    /// that also appear in this set.
    /// </summary>
    [Description("")]
    [BaseInterfaces(new string[] { "IPmBasePlatform", "IPmVariableDescriptionSupportingPlatform", "IPmCalibrationPlatform", "IPmMeasurementPlatform", "IPmMemorySegmentSupportingPlatform", "IPmImageSupportingPlatform", "IPmHotPlugPlatform", "IPmCCPMethodesInternal", "IPmCCPECUInformationInternal" })]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPPlatformInternal
    {
        IPmCANInterfaceSelection InterfaceSelection { [Description("")] get; }
        IPmCANSettings CANSettings { [Description("")] get; }
        IPmCCPSettings CCPSettings { [Description("")] get; }
        IPmCCPGeneralSettings GeneralSettings { [Description("")] get; }
    }
}
