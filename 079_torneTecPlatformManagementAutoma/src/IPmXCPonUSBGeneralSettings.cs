/*
 * Collects the general calibration behaviour options for an XCP-on-USB platform, gathered from
 * four origin interfaces. It has read-write page handling flags, an initial page choice, and
 * settable start and resume behaviours for online calibration. Two query methods report whether a
 * given behaviour value is supported. A caller can test a behaviour with the matching Supports
 * method before assigning it.
 */
namespace torneTec.PlatformManagement.Automation
{
    using Common.Types.InterfaceGenerator;
    using System.ComponentModel;

    using System.Runtime.InteropServices;

    using Internal;
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonUSBGeneralSettings
    {
        /// <summary>
        /// These four members are plain settable values, and none of them depends on another at
        /// this interface.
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
        /// SupportsStartOnlineCalibrationBehavior returns a bool for one candidate value. Nothing
        /// here stops a script from assigning an unsupported value to
        /// StartOnlineCalibrationBehavior without asking first.
        /// </summary>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);
        /// <summary>
        /// Unlike the members above, this property and the ones after it carry no Description
        /// attribute, so a scripting host gets no help text for them.
        /// </summary>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior
        {
            get;
            set;
        }
        /// <summary>
        /// The resume query mirrors the start query. AutomaticReconnectBehavior shares the same
        /// origin interface but has no query method of its own.
        /// </summary>
        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);
        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior
        {
            get;
            set;
        }
        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        AutomaticReconnectBehavior AutomaticReconnectBehavior
        {
            get;
            set;
        }
        /// <summary>
        /// DisplayStatusInformation comes from a separate origin interface and is a simple
        /// read-write flag.
        /// </summary>
        [MethodOrigin(typeof(IPmDisplayStatusInformationSupportingPlatform))]
        bool DisplayStatusInformation
        {
            get;
            set;
        }
    }
}
