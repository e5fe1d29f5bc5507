/*
 * Declares the COM dispatch interface named IPmKLineInterfaces, a read-only collection of K-Line
 * interfaces with a count, an enumerator and Item lookup by an object key.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmKLineInterfaces", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineInterfacesInternal
    {
        int Count
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Count

        [Description("")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// There is no Contains here, unlike the FlexRay and LIN interface collections.
        /// </summary>
        [Description("")]
        IPmKLineInterface Item(object Index);

    } // end of interface IPmKLineInterfacesInternal
}
