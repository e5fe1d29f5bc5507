/*
 * Two-member enum picking the reference or the working page, with the implicit values
 * ReferencePage = 0 and WorkingPage = 1. Inserting a member before them would shift these numbers
 * for COM clients.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.PropertyGrid;

    [ComVisible(true)]
    [Description("Enumeration for page types")]
    public enum PageType
    {
        [LocalizableEnumDescription(
            "IDS_ENUM_PAGE_TYPES_REFERENCE_PAGE",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ReferencePage,

        [LocalizableEnumDescription(
            "IDS_ENUM_PAGE_TYPES_WORKING_PAGE",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        WorkingPage
    }
}
