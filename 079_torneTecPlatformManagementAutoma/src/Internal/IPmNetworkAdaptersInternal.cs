/*
 * Declares a read-only collection of IPmNetworkAdapter entries with Count, a non-generic
 * enumerator, and Item by object index. Unlike IPmMeInterfaces it offers no Contains, so checking
 * for a key means enumerating the entries.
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
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmNetworkAdapters", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmNetworkAdaptersInternal
    {
        int Count
        {
            [Description("")]
            get;
        }

        [Description("")]
        IEnumerator GetEnumerator();

        [Description("")]
        IPmNetworkAdapter Item(object Index);
    }
}
