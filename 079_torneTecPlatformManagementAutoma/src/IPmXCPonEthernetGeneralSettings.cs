/*
 * Gathers the general calibration settings of an XCP-on-Ethernet platform for COM scripting
 * clients, and every property here can be read and written. Its members match
 * IPmXCPonCANGeneralSettings one for one and map to the same internal interfaces, so scripts can
 * use the same member names on either platform.
 */
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonEthernetGeneralSettings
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
        /// Both Supports methods accept an OnlineCalibrationBehavior, the type that the start and
        /// resume properties hold, so a value can be tested before it is assigned.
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
        /// AutomaticReconnectBehavior is tied to the resume behavior interface by its MethodOrigin,
        /// not to the start behavior interface.
        /// </summary>
        [MethodOrigin(typeof(Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
        AutomaticReconnectBehavior AutomaticReconnectBehavior
        {
            get;
            set;
        }

        /// <summary>
        /// DisplayStatusInformation comes from the status display support interface rather than the
        /// calibration settings interfaces.
        /// </summary>
        [MethodOrigin(typeof(Internal.IPmDisplayStatusInformationSupportingPlatform))]
        bool DisplayStatusInformation
        {
            get;
            set;
        }
    }
}
