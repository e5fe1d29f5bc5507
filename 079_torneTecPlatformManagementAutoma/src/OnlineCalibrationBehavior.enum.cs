/*
 * Enumerates how a platform handles calibration data when going online, as COM-visible values 0 to
 * 9 with a resource key on each member. The members fall into groups: a prompt, four working-page
 * and reference-page direction pairs, two connected-variable choices, an ignore option, and two
 * single-direction choices. The numbers do not follow that grouping, so code must test individual
 * members rather than ranges.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.PropertyGrid;

    [ComVisible(true)]
    [Description("Connection Type Enumeration")]
    public enum OnlineCalibrationBehavior
    {
        /// <summary>
        /// PromptUser is 0 and therefore the default for any unset field of this type.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_ONLINE_CALIBRATION_BEHAVIOR_PROMPT_USER",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        PromptUser = 0,

        /// <summary>
        /// Members 1 to 4 cover every pairing of upload or download for the working page with
        /// upload or download for the reference page, one value per pairing.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_ONLINE_CALIBRATION_BEHAVIOR_UPLOAD_WP_DOWNLOAD_RP",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UploadWorkingPageDownloadReferencePage = 1,

        [LocalizableEnumDescription(
            "IDS_ENUM_ONLINE_CALIBRATION_BEHAVIOR_DOWNLOAD_WP_UPLOAD_RP",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DownloadWorkingPageUploadReferencePage = 2,

        [LocalizableEnumDescription(
            "IDS_ENUM_ONLINE_CALIBRATION_BEHAVIOR_DOWNLOAD_WP_DOWNLOAD_RP",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DownloadWorkingPageDownloadReferencePage = 3,

        [LocalizableEnumDescription(
            "IDS_ENUM_ONLINE_CALIBRATION_BEHAVIOR_UPLOAD_WP_UPLOAD_RP",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UploadWorkingPageUploadReferencePage = 4,

        /// <summary>
        /// UploadConnectedVariables (5) and DownloadConnectedVariables (9) are not adjacent. A
        /// range check from 5 to 8 would catch the upload choice but miss the download one.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_ONLINE_CALIBRATION_BEHAVIOR_UPLOAD_CONNECTED_VARIABLES",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UploadConnectedVariables = 5,

        [LocalizableEnumDescription(
            "IDS_ENUM_ONLINE_CALIBRATION_BEHAVIOR_IGNORE_DIFFERENCES",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        IgnoreDifferences = 6,

        /// <summary>
        /// This is not a Flags enum, so directions cannot be combined bitwise. For example, Upload
        /// | Download is 7 | 8 = 15, which matches no member.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_ONLINE_CALIBRATION_BEHAVIOR_UPLOAD",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Upload = 7,

        [LocalizableEnumDescription(
            "IDS_ENUM_ONLINE_CALIBRATION_BEHAVIOR_DOWNLOAD",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Download = 8,

        [LocalizableEnumDescription(
            "IDS_ENUM_ONLINE_CALIBRATION_BEHAVIOR_DOWNLOAD_CONNECTED_VARIABLES",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DownloadConnectedVariables = 9
    }
}
