/*
 * Declares the COM dispatch interface named IPmKLineInterfaceVendors, a read-only collection of
 * K-Line interface vendors that can be counted, enumerated, searched by vendor string and indexed.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmKLineInterfaceVendors", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineInterfaceVendorsInternal
    {
        /// <summary>
        /// The Description attribute sits on the property itself as well as on its getter.
        /// </summary>
        [Description("")]
        int Count
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Count

        [Description("")]
        IEnumerator GetEnumerator();

        [Description("")]
        bool Contains(string Vendor);

        [Description("")]
        IPmKLineInterfaceVendor Item(object Index);

    } // end of interface IPmKLineInterfaceVendorsInternal
}
