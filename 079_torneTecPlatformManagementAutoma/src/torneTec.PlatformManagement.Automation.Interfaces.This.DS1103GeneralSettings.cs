/*
 * Holds read-write switches for variable observation and the start behavior for online
 * calibration, together with a query for which behaviors are supported.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1103GeneralSettings
    {
        [MethodOrigin(typeof(IPmObserverSupportingPlatform))]
        bool EnableVariableObserver { [Description("TODO: Add scripting description here.")] get; set; }

        [MethodOrigin(typeof(IPmObserverSupportingPlatform))]
        bool EnableObserveMeasurementsOnline { get; set; }

        /// <summary>
        /// Returns true or false for one OnlineCalibrationBehavior value, so a caller can test a
        /// value before setting StartOnlineCalibrationBehavior.
        /// </summary>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }
    }
}
