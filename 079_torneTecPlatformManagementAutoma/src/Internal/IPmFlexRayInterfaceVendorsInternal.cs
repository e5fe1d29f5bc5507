/*
 * Declares the COM dispatch interface named IPmFlexRayInterfaceVendors, a read-only collection of
 * FlexRay interface vendors that offers a count, an enumerator, a membership test by vendor string
 * and item lookup.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmFlexRayInterfaceVendors", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayInterfaceVendorsInternal
    {
        [Description("")]
        int Count
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Count

        [Description("")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// The vendor is passed as a string, while Item accepts an object key.
        /// </summary>
        [Description("")]
        bool Contains(string Vendor);

        [Description("")]
        IPmFlexRayInterfaceVendor Item(object Index);

    } // end of interface IPmFlexRayInterfaceVendorsInternal
}
