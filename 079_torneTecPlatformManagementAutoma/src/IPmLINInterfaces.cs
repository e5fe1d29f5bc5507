/*
 * Collection of LIN interfaces, returned by IPmLINInterfaceVendor.AvailableInterfaces. It supports
 * a count, enumeration, lookup through an untyped index and a presence test keyed by a user
 * identifier string.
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
    public interface IPmLINInterfaces
    {
        /// <summary>
        /// Tests for presence using a string key, while Item takes an Object index.
        /// </summary>
        [MethodOrigin(typeof(IPmLINInterfacesInternal))]
        [Description("")]
        bool Contains(string UserIdentifer);

        [MethodOrigin(typeof(IPmLINInterfacesInternal))]
        [Description("")]
        System.Collections.IEnumerator GetEnumerator();

        [MethodOrigin(typeof(IPmLINInterfacesInternal))]
        [Description("")]
        IPmLINInterface Item(System.Object Index);

        [MethodOrigin(typeof(IPmLINInterfacesInternal))]
        int Count
        {
            [Description("")]
            get;
        }

    }
}
