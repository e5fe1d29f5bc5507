/*
 * General settings for a MABX platform, gathered from several setting interfaces named in
 * MethodOrigin: status display, variable observation, and online calibration behavior on start and
 * on resume. Two of the members are query methods that report whether a given
 * OnlineCalibrationBehavior is supported for resume or for start.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmMABXGeneralSettings
    {
        [MethodOrigin(typeof(IPmDisplayStatusInformationSupportingPlatform))]
        bool DisplayStatusInformation
        {
            get;
            set;
        }

        [MethodOrigin(typeof(IPmObserverSupportingPlatform))]
        bool EnableVariableObserver
        {
            [Description("TODO: Add scripting description here.")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmObserverSupportingPlatform))]
        bool EnableObserveMeasurementsOnline
        {
            get;
            set;
        }

        /// <summary>
        /// Works with ResumeOnlineCalibrationBehavior: this method takes one
        /// OnlineCalibrationBehavior value and answers with a bool, while the property holds the
        /// chosen value.
        /// </summary>
        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior
        {
            get;
            set;
        }

        /// <summary>
        /// Its MethodOrigin groups it with the resume settings, although its type is
        /// AutomaticReconnectBehavior rather than OnlineCalibrationBehavior.
        /// </summary>
        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        AutomaticReconnectBehavior AutomaticReconnectBehavior
        {
            get;
            set;
        }

        /// <summary>
        /// Works with StartOnlineCalibrationBehavior in the same way that
        /// SupportsResumeOnlineCalibrationBehavior works with the resume property.
        /// </summary>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior
        {
            get;
            set;
        }

    }
}
