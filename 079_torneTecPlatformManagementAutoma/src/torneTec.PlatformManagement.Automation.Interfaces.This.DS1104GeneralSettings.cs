/*
 * Holds read-write switches for variable observation and the behavior used when online calibration
 * starts, along with a query for supported behaviors.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1104GeneralSettings
    {
        [MethodOrigin(typeof(IPmObserverSupportingPlatform))]
        bool EnableVariableObserver { [Description("TODO: Add scripting description here.")] get; set; }

        [MethodOrigin(typeof(IPmObserverSupportingPlatform))]
        bool EnableObserveMeasurementsOnline { get; set; }

        /// <summary>
        /// Tests one OnlineCalibrationBehavior value and returns whether it is supported, for use
        /// before assigning StartOnlineCalibrationBehavior below.
        /// </summary>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }
    }
}
