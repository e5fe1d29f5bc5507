/*
 * Mirrors PlatformCalibrationState with Stopped = 0 and Started = 1, for the proposed state rather
 * than the current one. The platform interface exposes both states side by side.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.PropertyGrid;

    [ComVisible(true)]
    [Description("Enumeration for platform proposed calibration state")]
    public enum PlatformProposedCalibrationState
    {
        /// <summary>
        /// Because the numbers agree, an explicit cast carries a value between the two enums
        /// unchanged. Renumbering either enum would break that.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_PLATFORM_PROPOSED_CALIBRATION_STATE_STOPPED",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Stopped = 0,

        [LocalizableEnumDescription(
            "IDS_ENUM_PLATFORM_PROPOSED_CALIBRATION_STATE_STARTED",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Started = 1
    }
}
