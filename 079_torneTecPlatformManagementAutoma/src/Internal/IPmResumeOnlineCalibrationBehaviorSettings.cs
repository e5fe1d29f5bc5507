/*
 * Declares read-write resume and automatic reconnect behaviors for online calibration.
 * SupportsResumeOnlineCalibrationBehavior lets a caller test an OnlineCalibrationBehavior value
 * before assigning it to ResumeOnlineCalibrationBehavior.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmResumeOnlineCalibrationSettings Interface
    /// </summary>
    [Description("IPmResumeOnlineCalibrationSettings Interface")]
    [ComVisible(false)]
    public interface IPmResumeOnlineCalibrationBehaviorSettings
    {
        OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior { get; set; }
        bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);
        AutomaticReconnectBehavior AutomaticReconnectBehavior { get; set; }
    }
}
