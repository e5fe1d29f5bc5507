/*
 * General settings for a calibration platform, exposed over dispatch-only COM and gathered from
 * four internal origins: calibration general settings, start online-calibration behavior, resume
 * online-calibration behavior, and status display. Each behavior property is paired with a
 * Supports method that takes the same OnlineCalibrationBehavior type, so a script can test a value
 * before assigning it. This declaration does not say what the setters do with a value that is not
 * supported.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCCPGeneralSettings interface exposes the following
    /// members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCCPGeneralSettings
    {
        /// <summary>
        /// The members from here to CrossRead (three bools and InitialPage) share the
        /// general-settings origin and are all read-write.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCalibrationPlatformGeneralSettingsInternal))]
        bool ConfirmAutomaticPageSwitch
        {
            [Description("")]
            get;
            set;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCalibrationPlatformGeneralSettingsInternal))]
        bool VerifyPageConsistency
        {
            [Description("")]
            get;
            set;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCalibrationPlatformGeneralSettingsInternal))]
        torneTec.PlatformManagement.Automation.InitialPageType InitialPage
        {
            [Description("")]
            get;
            set;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCalibrationPlatformGeneralSettingsInternal))]
        bool CrossRead
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// Tells whether behavior is accepted for StartOnlineCalibrationBehavior only; the resume
        /// setting has its own separate check.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmStartOnlineCalibrationBehaviorSettings))]
        bool SupportsStartOnlineCalibrationBehavior(torneTec.PlatformManagement.Automation.OnlineCalibrationBehavior behavior);

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmStartOnlineCalibrationBehaviorSettings))]
        torneTec.PlatformManagement.Automation.OnlineCalibrationBehavior StartOnlineCalibrationBehavior
        {
            get;
            set;
        }

        /// <summary>
        /// The same check as the start variant, but for ResumeOnlineCalibrationBehavior. The two
        /// are separate calls, so the result of one says nothing about the other.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
        bool SupportsResumeOnlineCalibrationBehavior(torneTec.PlatformManagement.Automation.OnlineCalibrationBehavior behavior);

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
        torneTec.PlatformManagement.Automation.OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior
        {
            get;
            set;
        }

        /// <summary>
        /// Shares the resume-settings origin but has no Supports method of its own, so this
        /// interface offers no way to test a value before setting it.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmResumeOnlineCalibrationBehaviorSettings))]
        torneTec.PlatformManagement.Automation.AutomaticReconnectBehavior AutomaticReconnectBehavior
        {
            get;
            set;
        }

        /// <summary>
        /// A read-write flag from a separate origin, the display-status-information platform
        /// interface.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmDisplayStatusInformationSupportingPlatform))]
        bool DisplayStatusInformation
        {
            get;
            set;
        }
    }
}
