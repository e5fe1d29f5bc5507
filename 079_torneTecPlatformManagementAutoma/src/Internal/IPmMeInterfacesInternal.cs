/*
 * Declares a collection view over IPmMeInterface entries: Count, name lookup through Contains, a
 * non-generic enumerator, and Item. Item takes an index typed object, the same shape that
 * IPmMemorySegments documents as accepting an integer or a string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmMeInterfaces", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmMeInterfacesInternal
    {
        int Count
        {
            [Description("")]
            get;
        }

        [Description("")]
        bool Contains(string Name);

        /// <summary>
        /// Returns the non-generic IEnumerator, and C# foreach can walk the collection by this
        /// method pattern even though no IEnumerable is declared.
        /// </summary>
        [Description("")]
        IEnumerator GetEnumerator();

        [Description("")]
        IPmMeInterface Item(object Index);
    }
}
