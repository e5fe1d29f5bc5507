/*
 * Names the LIN checksum handling choices as COM-visible values 0 to 3. Each member carries a
 * resource key for its localized display text.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.PropertyGrid;

    [ComVisible(true)]
    [Description("Enumeration for LIN Checksum Types")]
    public enum LINChecksumType
    {
        /// <summary>
        /// Autodetect is 0 and so is the default of an unset field. The enum is not marked Flags,
        /// so values do not combine: Classic | Enhanced is 1 | 2 = 3, which reads back as Ignore.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_LIN_CHECKSUM_TYPES_AUTODETECT",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Autodetect = 0,

        [LocalizableEnumDescription(
            "IDS_ENUM_LIN_CHECKSUM_TYPES_CLASSIC",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Classic = 1,

        [LocalizableEnumDescription(
            "IDS_ENUM_LIN_CHECKSUM_TYPES_ENHANCED",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Enhanced = 2,

        [LocalizableEnumDescription(
            "IDS_ENUM_LIN_CHECKSUM_TYPES_IGNORE",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Ignore = 3
    }
}
