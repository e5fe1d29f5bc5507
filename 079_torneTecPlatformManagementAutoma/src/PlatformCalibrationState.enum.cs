/*
 * Two-state COM-visible enum reporting whether calibration on a platform is stopped (0) or started
 * (1). Stopped, being 0, is the default of an unassigned value.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.PropertyGrid;

    [ComVisible(true)]
    [Description("Calibration state of a platform")]
    public enum PlatformCalibrationState
    {
        /// <summary>
        /// These numbers match PlatformProposedCalibrationState, but the types differ, so one must
        /// be cast before the two can be compared.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_PLATFORM_CALIBRATION_STATE_STOPPED",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Stopped = 0,

        [LocalizableEnumDescription(
            "IDS_ENUM_PLATFORM_CALIBRATION_STATE_STARTED",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Started = 1
    }
}
