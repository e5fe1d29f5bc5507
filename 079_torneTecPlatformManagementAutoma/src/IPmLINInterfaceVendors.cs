/*
 * Collection of LIN interface vendors, returned by IPmLINInterfaceSelection.Vendors. Clients can
 * count the vendors, test whether one is present by its string name, fetch one through an untyped
 * index, or enumerate them with For Each.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINInterfaceVendors
    {
        [MethodOrigin(typeof(IPmLINInterfaceVendorsInternal))]
        [Description("")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Checks whether a vendor list contains the specified vendor or not.
        /// </summary>
        [MethodOrigin(typeof(IPmLINInterfaceVendorsInternal))]
        [Description("")]
        bool Contains(string Vendor);

        /// <summary>
        /// Index is an Object, so COM callers can pass any VARIANT. Which key types resolve to a
        /// vendor is left to the implementation, unlike Contains, which takes a string.
        /// </summary>
        [MethodOrigin(typeof(IPmLINInterfaceVendorsInternal))]
        [Description("")]
        IPmLINInterfaceVendor Item(System.Object Index);

        [MethodOrigin(typeof(IPmLINInterfaceVendorsInternal))]
        [Description("")]
        int Count
        {
            [Description("")]
            get;
        }

    }
}
