/*
 * Declares one memory segment: a name, description, start address, size, an end address with no
 * setter, and a type. The attribute gives it the public name IPmMemorySegment, which
 * IPmMemorySegments returns, while ComVisible(false) keeps this .NET interface out of COM export.
 * Segments come from IPmMemorySegments.Add with a start address and size, and afterwards every
 * member except EndAddress has a setter.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmMemorySegmentInternal Interface
    /// </summary>
    [Description("IPmMemorySegmentInternal Interface")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmMemorySegment", ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(false)]
    public interface IPmMemorySegmentInternal
    {
        string Name
        {
            [Description("Gets or sets the memory segment's name")]
            get;
            set;
        }

        string Description
        {
            [Description("Gets or sets the memory segment's description")]
            get;
            set;
        }

        /// <summary>
        /// Addresses and sizes are signed int, so a value above 0x7FFFFFFF cannot be held as a
        /// positive number here.
        /// </summary>
        int StartAddress
        {
            [Description("Gets or sets the memory segment's start address")]
            get;
            set;
        }

        int Size
        {
            [Description("Gets or sets the memory segment's size")]
            get;
            set;
        }

        /// <summary>
        /// Has no setter, unlike StartAddress and Size. The declaration does not fix whether the
        /// end is inclusive: start 0x1000 with size 0x100 could report 0x10FF or 0x1100.
        /// </summary>
        int EndAddress
        {
            [Description("Gets the memory segment's end address")]
            get;
        }

        MemorySegmentType Type
        {
            [Description("Gets or sets the memory segment's type")]
            get;
            set;
        }
    }
}
