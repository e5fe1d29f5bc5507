using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface to access control-oriented general settings of a diagnostics platform.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmDiagnosticsPlatformGeneralSettings
    {

        /// <summary>
        /// Returns whether the specified resume online calibration behavior is supported.
        /// </summary>
        /// <param name="behavior">The behavior to check.</param>
        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        /// <summary>
        /// Gets/sets the resume online calibration behavior.
        /// </summary>
        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior
        {
            // Callers should check SupportsResumeOnlineCalibrationBehavior before setting a value.
            get; set;
        }

        /// <summary>
        /// Gets/sets the automatic reconnect behavior.
        /// </summary>
        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        AutomaticReconnectBehavior AutomaticReconnectBehavior
        {
            // MethodOrigin lists this member under the resume settings interface, beside the
            // resume calibration behavior.
            get; set;
        }

        /// <summary>
        /// Returns whether the specified start online calibration behavior is supported.
        /// </summary>
        /// <param name="behavior">The behavior to check.</param>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        /// <summary>
        /// Gets/sets the start online calibration behavior.
        /// </summary>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior
        {
            // Callers should check SupportsStartOnlineCalibrationBehavior before setting a value.
            get; set;
        }

    }
}
