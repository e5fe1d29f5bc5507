/*
 * Follows the same pattern as the resume settings, but for starting online calibration: a
 * read-write behavior plus a query for whether a given OnlineCalibrationBehavior value is
 * supported, so callers can check before they set.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmStartOnlineCalibrationBehaviorSettings Interface
    /// </summary>
    [Description("IPmStartOnlineCalibrationBehaviorSettings Interface")]
    [ComVisible(false)]
    public interface IPmStartOnlineCalibrationBehaviorSettings
    {
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);
    }
}
