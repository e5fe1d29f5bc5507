/*
 * Exposes a GME platform's general settings to COM clients, gathered from several internal
 * interfaces that each member names through MethodOrigin. The settings cover page switching and
 * consistency flags, initial page, cross read, start and resume behaviour for online calibration,
 * automatic reconnect, and status display. All properties can be read and set.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// This interface provides access to the general settings of a GME platform.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmGMEGeneralSettings
    {
        [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
        bool ConfirmAutomaticPageSwitch { [Description("")] get; set; }

        [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
        bool VerifyPageConsistency { [Description("")] get; set; }

        [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
        InitialPageType InitialPage { [Description("")] get; set; }

        [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
        bool CrossRead { [Description("")] get; set; }

        /// <summary>
        /// Pairs with StartOnlineCalibrationBehavior: both come from
        /// IPmStartOnlineCalibrationBehaviorSettings and use the OnlineCalibrationBehavior type.
        /// </summary>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        /// <summary>
        /// From here on, accessors carry no Description attribute, unlike the members above.
        /// </summary>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }

        /// <summary>
        /// This is the same pairing for the resume behaviour, from
        /// IPmResumeOnlineCalibrationBehaviorSettings, which also supplies
        /// AutomaticReconnectBehavior.
        /// </summary>
        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior { get; set; }

        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        AutomaticReconnectBehavior AutomaticReconnectBehavior { get; set; }

        [MethodOrigin(typeof(IPmDisplayStatusInformationSupportingPlatform))]
        bool DisplayStatusInformation { get; set; }
    }
}
