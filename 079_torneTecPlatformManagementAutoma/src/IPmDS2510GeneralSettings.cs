using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface to access general settings of a platform of type PlatformType.DS2510.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmDS2510GeneralSettings
    {

        /// <summary>
        /// Gets/sets whether to start the real-time application after loading it.
        /// </summary>
        [MethodOrigin(typeof(IPmDS2510GeneralSettingsInternal))]
        bool StartRealtimeApplicationAfterLoading
        {
            // The setting affects later loads only; an application that is already loaded is not
            // restarted by changing it.
            get; set;
        }

        /// <summary>
        /// Gets/sets whether the variable observer is enabled.
        /// </summary>
        [MethodOrigin(typeof(IPmObserverSupportingPlatform))]
        bool EnableVariableObserver
        {
            // The Description text is a placeholder, so scripting help for this setting stays
            // empty.
            [Description("TODO: Add scripting description here.")]
            get; set;
        }

        /// <summary>
        /// Gets/sets whether measurements are observed online.
        /// </summary>
        [MethodOrigin(typeof(IPmObserverSupportingPlatform))]
        bool EnableObserveMeasurementsOnline
        {
            // This flag is separate from EnableVariableObserver; each can be switched on its own.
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
