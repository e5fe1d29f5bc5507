/*
 * Flags enum saying which of the reference and working pages are present, as bits that combine. It
 * is the type of the PageConcept property on the platform interface.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.PropertyGrid;

    [ComVisible(true)]
    [Description("")]
    [Flags]
    public enum PageConcept
    {
        /// <summary>
        /// None is 0, so HasFlag(None) returns true for every value. Testing for no pages needs ==
        /// None instead.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_PAGE_CONCEPT_NONE",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        None = 0x00,

        [LocalizableEnumDescription(
            "IDS_ENUM_PAGE_CONCEPT_REFERENCE_PAGE",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ReferencePage = 0x01,

        [LocalizableEnumDescription(
            "IDS_ENUM_PAGE_CONCEPT_WORKING_PAGE",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        WorkingPage = 0x02,

        /// <summary>
        /// ReferencePage_WorkingPage is 0x01 | 0x02 = 0x03, so a value with both bits set formats
        /// under this name. HasFlag(ReferencePage) and HasFlag(WorkingPage) are both true for it.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_PAGE_CONCEPT_REFERENCE_PAGE_WORKING_PAGE",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ReferencePage_WorkingPage = ReferencePage | WorkingPage
    }
}
