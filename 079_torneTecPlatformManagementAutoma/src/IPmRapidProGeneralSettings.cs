/*
 * Gives COM scripts the rapid prototyping platform's general settings, all of which can be read
 * and written. They cover calibration page options, start and resume online calibration behaviors
 * (each paired with its own Supports check), automatic reconnect behavior, and display of status
 * information. Members are grouped by the interface named in their MethodOrigin attribute.
 */
using torneTec.Common.Metadata;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface providing scripting access to the rapid prototyping platform's general settings
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPmRapidProGeneralSettings
    {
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

        /// <summary>
        /// InitialPage takes an InitialPageType value; a late-bound script may pass the enum's
        /// numeric value.
        /// </summary>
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
        /// The start behavior matches IPmMultiprocessorGeneralSettings in name, type and origin, so
        /// one script can set it the same way on both platform kinds.
        /// </summary>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);

        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior
        {
            get;
            set;
        }

        /// <summary>
        /// Resume uses the same OnlineCalibrationBehavior enum as start, but its check is a
        /// separate member. Test a value with SupportsResumeOnlineCalibrationBehavior, not the
        /// start check, before assigning ResumeOnlineCalibrationBehavior.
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
        /// AutomaticReconnectBehavior is tagged with the resume-behavior origin, so it sits in the
        /// resume group rather than in a group of its own.
        /// </summary>
        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        AutomaticReconnectBehavior AutomaticReconnectBehavior
        {
            get;
            set;
        }

        /// <summary>
        /// DisplayStatusInformation is the only member tagged with the status-information origin.
        /// </summary>
        [MethodOrigin(typeof(IPmDisplayStatusInformationSupportingPlatform))]
        bool DisplayStatusInformation
        {
            get;
            set;
        }
    }
}
