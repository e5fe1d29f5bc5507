/*
 * Groups read-write toggles for variable observation with the behavior used when online
 * calibration starts, plus a query that tests a behavior value.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1006GeneralSettings
    {
        [MethodOrigin(typeof(IPmObserverSupportingPlatform))]
        bool EnableVariableObserver { [Description("TODO: Add scripting description here.")] get; set; }

        [MethodOrigin(typeof(IPmObserverSupportingPlatform))]
        bool EnableObserveMeasurementsOnline { get; set; }

        /// <summary>
        /// Returns whether the given OnlineCalibrationBehavior value is supported, which a caller
        /// can test before assigning StartOnlineCalibrationBehavior below.
        /// </summary>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }
    }
}
