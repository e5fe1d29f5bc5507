/*
 * Describes one editable memory segment for COM scripts. Name, description, start address, size
 * and type can be read and written, while the end address can only be read.
 */
using torneTec.Common.Metadata;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface providing scripting access to a single memory segment configuration
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPmMemorySegment
    {
        [MethodOrigin(typeof(IPmMemorySegmentInternal))]
        string Name
        {
            [Description("Gets or sets the memory segment's name")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmMemorySegmentInternal))]
        string Description
        {
            [Description("Gets or sets the memory segment's description")]
            get;
            set;
        }

        /// <summary>
        /// Addresses and sizes are 32-bit signed ints ranging from -2147483648 to 2147483647. An
        /// address at or above 0x80000000 can therefore only be carried as its negative
        /// two's-complement value; for example, 0x80000000 arrives as -2147483648.
        /// </summary>
        [MethodOrigin(typeof(IPmMemorySegmentInternal))]
        int StartAddress
        {
            [Description("Gets or sets the memory segment's start address")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmMemorySegmentInternal))]
        int Size
        {
            [Description("Gets or sets the memory segment's size")]
            get;
            set;
        }

        /// <summary>
        /// EndAddress is the only member here without a setter, so a script cannot assign the end
        /// directly.
        /// </summary>
        [MethodOrigin(typeof(IPmMemorySegmentInternal))]
        int EndAddress
        {
            [Description("Gets the memory segment's end address")]
            get;
        }

        /// <summary>
        /// Type uses the MemorySegmentType enum; a late-bound script may pass the enum's numeric
        /// value.
        /// </summary>
        [MethodOrigin(typeof(IPmMemorySegmentInternal))]
        MemorySegmentType Type
        {
            [Description("Gets or sets the memory segment's type")]
            get;
            set;
        }
    }
}
