/*
 * Holds general calibration platform settings: three switches and an initial page choice, on top
 * of three named bases.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// The named bases cover start and resume behavior for online calibration and status display,
    /// so those settings are declared in those interfaces.
    /// </summary>
    [Description("")]
    [BaseInterfaces(new string[] { "IPmStartOnlineCalibrationBehaviorSettings", "IPmResumeOnlineCalibrationBehaviorSettings", "IPmDisplayStatusInformationSupportingPlatform" })]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCalibrationPlatformGeneralSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCalibrationPlatformGeneralSettingsInternal
    {
        bool ConfirmAutomaticPageSwitch { [Description("")] get; set; }
        bool VerifyPageConsistency { [Description("")] get; set; }
        InitialPageType InitialPage { [Description("")] get; set; }
        bool CrossRead { [Description("")] get; set; }
    }
}
