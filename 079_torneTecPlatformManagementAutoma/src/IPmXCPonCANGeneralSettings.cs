/*
 * Gathers the general calibration settings of an XCP-on-CAN platform for COM clients. Its members
 * are drawn from four internal interfaces named in MethodOrigin attributes: the common calibration
 * general settings, the start and resume online calibration behavior settings, and status display
 * support. Every property can be read and written. IPmXCPonEthernetGeneralSettings declares the
 * same member set, so a change made here leaves the two interfaces out of step unless the same
 * change is made there.
 */
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonCANGeneralSettings
    {
        /// <summary>
        /// The first four properties come from IPmCalibrationPlatformGeneralSettingsInternal;
        /// InitialPage takes an InitialPageType value, while the other three are booleans.
        /// </summary>
        [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
        bool ConfirmAutomaticPageSwitch
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
        bool VerifyPageConsistency
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
        InitialPageType InitialPage
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
        bool CrossRead
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// SupportsStartOnlineCalibrationBehavior takes the same OnlineCalibrationBehavior type
        /// that StartOnlineCalibrationBehavior holds, so a script can check a value before it
        /// assigns it.
        /// </summary>
        [MethodOrigin(typeof(Internal.IPmStartOnlineCalibrationBehaviorSettings))]
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        [MethodOrigin(typeof(Internal.IPmStartOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior
        {
            get;
            set;
        }

        [MethodOrigin(typeof(Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
        bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        [MethodOrigin(typeof(Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior
        {
            get;
            set;
        }

        /// <summary>
        /// AutomaticReconnectBehavior is grouped with the resume settings by its MethodOrigin, not
        /// with the start settings.
        /// </summary>
        [MethodOrigin(typeof(Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
        AutomaticReconnectBehavior AutomaticReconnectBehavior
        {
            get;
            set;
        }

        /// <summary>
        /// DisplayStatusInformation comes from the status display support interface, not from the
        /// calibration settings interfaces above it.
        /// </summary>
        [MethodOrigin(typeof(Internal.IPmDisplayStatusInformationSupportingPlatform))]
        bool DisplayStatusInformation
        {
            get;
            set;
        }
    }
}
