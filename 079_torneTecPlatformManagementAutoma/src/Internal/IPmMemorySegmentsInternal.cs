/*
 * Declares the one collection here that can grow and shrink. Add creates a segment from a start
 * address and size and returns it, Remove drops one by integer or string index, and Item,
 * Contains, Count and GetEnumerator read the collection back. Add takes no name, so a new
 * segment's name comes from the implementation and can be changed later through
 * IPmMemorySegment.Name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmMemorySegmentsInternal Collection
    /// </summary>
    [Description("IPmMemorySegmentsInternal Collection")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmMemorySegments", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmMemorySegmentsInternal
    {
        [Description("Returns the number of memory segments")]
        int Count
        {
            [Description("")]
            get;
        }

        [Description("Returns an enumerator for the memory segments")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Returns the created segment so the caller can set Name, Description and Type on it
        /// straight away.
        /// </summary>
        [Description("Adds a new memory segment to the list")]
        IPmMemorySegment Add(int StartAddress, int Size);

        /// <summary>
        /// Index is typed object so one member handles both kinds of key, for example Remove(2) by
        /// position or Remove("Calibration") by name.
        /// </summary>
        [Description("Removes the specified item from the collection. Index may be an integer or string value.")]
        void Remove(object Index);

        [Description("Returns the item specified by Index. Index may be an integer or string value.")]
        IPmMemorySegment Item(object Index);

        /// <summary>
        /// Looks up by name only, so it is the way to test a string key before calling Item or
        /// Remove with it.
        /// </summary>
        [Description("Checks if a memory segment with the given name is in the collection")]
        bool Contains(string MemorySegmentName);
    }
}
