/*
 * Exposes a read-only list of K-Line interface objects to COM clients through late-bound dispatch.
 * Callers can count the entries, fetch one through an untyped index argument, or iterate over
 * them.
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
    public interface IPmKLineInterfaces
    {
        /// <summary>
        /// COM interop exports a public GetEnumerator that returns IEnumerator as the collection's
        /// enumerator, so scripting clients can walk this list with For Each.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineInterfacesInternal))]
        [Description("")]
        System.Collections.IEnumerator GetEnumerator();

        [MethodOrigin(typeof(IPmKLineInterfacesInternal))]
        [Description("")]
        IPmKLineInterface Item(System.Object Index);

        [MethodOrigin(typeof(IPmKLineInterfacesInternal))]
        int Count
        {
            [Description("")]
            get;
        }

    }
}
