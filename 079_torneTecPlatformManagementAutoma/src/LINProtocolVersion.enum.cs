/*
 * Lists the LIN protocol versions as COM-visible values 0, 1 and 2.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.PropertyGrid;

    [ComVisible(true)]
    [Description("Enumeration for LIN protocol versions")]
    public enum LINProtocolVersion
    {
        /// <summary>
        /// Values rise in declaration order, so a test such as version &gt;= Vs_2_0 holds for
        /// Vs_2_0 and Vs_2_1 and fails for Vs_1_3. That only keeps working while new members get
        /// numbers in the same ascending order.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_LIN_PROTOCOL_VERSIONS_VS_1_3",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Vs_1_3 = 0,

        [LocalizableEnumDescription(
            "IDS_ENUM_LIN_PROTOCOL_VERSIONS_VS_2_0",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Vs_2_0 = 1,

        [LocalizableEnumDescription(
            "IDS_ENUM_LIN_PROTOCOL_VERSIONS_VS_2_1",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Vs_2_1 = 2
    }
}
