/*
 * Exposes an editable collection of memory segments to COM scripts. Segments are created with Add
 * from a start address and a size, looked up or removed by an integer or string index, checked by
 * name, counted and enumerated. Add returns the new segment, so its name, description and type are
 * set on that returned object afterward.
 */
using torneTec.Common.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface providing scripting access to the collection of memory segment configurations of the MABX I/O RP processor
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPmMemorySegments
    {
        /// <summary>
        /// Being named GetEnumerator and returning IEnumerator, this is what COM exposes as
        /// _NewEnum, so For Each works on the collection.
        /// </summary>
        [Description("Returns an enumerator for the memory segments"), MethodOrigin(typeof(IPmMemorySegmentsInternal))]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Add takes no name. To give the new segment a name, set Name on the IPmMemorySegment that
        /// Add returns.
        /// </summary>
        [Description("Adds a new memory segment to the list"), MethodOrigin(typeof(IPmMemorySegmentsInternal))]
        IPmMemorySegment Add(int StartAddress, int Size);

        [Description("Removes the specified item from the collection. Index may be an integer or string value."), MethodOrigin(typeof(IPmMemorySegmentsInternal))]
        void Remove(object Index);

        /// <summary>
        /// Item and Remove share the same object index, so the same integer or string that finds a
        /// segment also removes it.
        /// </summary>
        [Description("Returns the item specified by Index. Index may be an integer or string value."), MethodOrigin(typeof(IPmMemorySegmentsInternal))]
        IPmMemorySegment Item(object Index);

        [Description("Checks if a memory segment with the given name is in the collection"), MethodOrigin(typeof(IPmMemorySegmentsInternal))]
        bool Contains(string MemorySegmentName);

        [Description("Returns the number of memory segments"), MethodOrigin(typeof(IPmMemorySegmentsInternal))]
        int Count
        {
            [Description("")]
            get;
        }
    }
}
