/*
 * Lists the XCP time stamp sizes as a COM-visible enum whose values equal the width in bytes.
 */
using torneTec.Common.PropertyGrid;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
    [ComVisible(true)]
    [Description("Enumeration for XCP time stamp size")]
    public enum XCPTimeStampSize
    {
        /// <summary>
        /// Each member carries a localizable description attribute with its own resource key and
        /// the same two further names.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_SIZE_NO_TIME_STAMP", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        NO_TIME_STAMP = 0,
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_SIZE_BYTE", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        SIZE_BYTE = 1,
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_SIZE_WORD", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        SIZE_WORD = 2,
        /// <summary>
        /// The values are byte counts, not ordinals. For example, SIZE_DWORD is 4, not 3, so
        /// casting it to int gives the four bytes of a double word.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_SIZE_DWORD", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        SIZE_DWORD = 4
    }
}
