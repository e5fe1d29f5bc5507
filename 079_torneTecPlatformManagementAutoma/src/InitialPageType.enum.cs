/*
 * Lists the page choices a platform can start on. They are exposed to COM with fixed numbers 0 to
 * 3 and a localizable description attribute on each member.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.PropertyGrid;

    [ComVisible(true)]
    [Description("Enumeration for initial page types")]
    public enum InitialPageType
    {
        /// <summary>
        /// ECUDefined is 0, so it is also default(InitialPageType) and the value of any unassigned
        /// field. The numbering differs from PageType, where ReferencePage is 0. Casting through
        /// int from PageType.ReferencePage therefore yields ECUDefined, not
        /// InitialPageType.ReferencePage.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_INITIAL_PAGE_TYPES_ECU_DEFINED",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ECUDefined = 0,

        [LocalizableEnumDescription(
            "IDS_ENUM_INITIAL_PAGE_TYPES_WORKING_PAGE",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        WorkingPage = 1,

        [LocalizableEnumDescription(
            "IDS_ENUM_INITIAL_PAGE_TYPES_REFERENCE_PAGE",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ReferencePage = 2,

        [LocalizableEnumDescription(
            "IDS_ENUM_INITIAL_PAGE_TYPES_TOOL_DEFINED",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ToolDefined = 3
    }
}
