/*
 * COM-visible enum of page access rights: read only, write only, or read and write.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.PropertyGrid;

    [ComVisible(true)]
    [Description("Enumeration for page access type")]
    public enum PageAccessType
    {
        /// <summary>
        /// Values are plain ordinals, not bits. ReadOnly | WriteOnly is 0 | 1 = 1, which is just
        /// WriteOnly, so ReadWrite (2) has to be chosen directly rather than built by OR-ing.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_PAGE_ACCESS_TYPE_READ_ONLY",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ReadOnly = 0,

        [LocalizableEnumDescription(
            "IDS_ENUM_PAGE_ACCESS_TYPE_WRITE_ONLY",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        WriteOnly = 1,

        [LocalizableEnumDescription(
            "IDS_ENUM_PAGE_ACCESS_TYPE_READ_WRITE",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ReadWrite = 2
    }
}
