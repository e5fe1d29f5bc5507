/*
 * Two-state COM-visible enum for whether measurement is stopped or running.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.PropertyGrid;

    [ComVisible(true)]
    [Description("Enumeration for meausurement state")]
    public enum MeasurementState
    {
        /// <summary>
        /// Stopped is 0, so an unassigned MeasurementState reads as Stopped. Scripts see the raw
        /// numbers 0 and 1, so these values must stay fixed.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_MEASUREMENT_STATE_STOPPED",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Stopped = 0,

        [LocalizableEnumDescription(
            "IDS_ENUM_MEASUREMENT_STATE_RUNNING",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Running = 1
    }
}
