/*
 * Exposes a read-only collection of measurement interfaces to COM scripts, with Count, lookup, a
 * name check and enumeration, and no members to add or remove items.
 */
using torneTec.Common.Metadata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface providing scripting access to the collection of a device's measurement interfaces
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPmMeInterfaces
    {
        [Description(""), MethodOrigin(typeof(IPmMeInterfacesInternal))]
        bool Contains(string Name);

        /// <summary>
        /// A method named GetEnumerator that returns IEnumerator is exposed to COM as _NewEnum,
        /// which lets scripts loop over the items with For Each.
        /// </summary>
        [Description(""), MethodOrigin(typeof(IPmMeInterfacesInternal))]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Index is object, so it arrives as a VARIANT of any kind; the signature alone does not
        /// settle whether a number, a name or both are accepted.
        /// </summary>
        [Description(""), MethodOrigin(typeof(IPmMeInterfacesInternal))]
        IPmMeInterface Item(object Index);

        [MethodOrigin(typeof(IPmMeInterfacesInternal))]
        int Count
        {
            [Description("")]
            get;
        }
    }
}
