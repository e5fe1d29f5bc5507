/*
 * Exposes a read-only collection of network adapters to COM scripts, with Count, Item lookup and
 * enumeration, but no Contains, Add or Remove.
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
    /// Interface providing scripting access to a network adapter collection
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPmNetworkAdapters
    {
        [Description(""), MethodOrigin(typeof(IPmNetworkAdaptersInternal))]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Index is declared as Object, so a script can pass any VARIANT; the signature does not
        /// fix its kind.
        /// </summary>
        [Description(""), MethodOrigin(typeof(IPmNetworkAdaptersInternal))]
        IPmNetworkAdapter Item(Object Index);

        [MethodOrigin(typeof(IPmNetworkAdaptersInternal))]
        int Count
        {
            [Description("")]
            get;
        }
    }
}
