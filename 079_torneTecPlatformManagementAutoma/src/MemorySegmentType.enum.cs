/*
 * COM-visible enum of memory segment types with a single member, DATA = 0, which is also the
 * default value. Any other number cast into this type names no member, so Enum.IsDefined returns
 * false for it.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.PropertyGrid;

    [ComVisible(true)]
    [Description("Enumeration for memory segment types")]
    public enum MemorySegmentType
    {
        [LocalizableEnumDescription(
            "IDS_ENUM_MEMORY_SEGMENT_TYPES_DATA",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DATA = 0
    }
}
