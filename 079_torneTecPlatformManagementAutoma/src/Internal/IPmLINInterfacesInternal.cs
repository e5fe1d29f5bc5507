/*
 * Declares the COM dispatch interface named IPmLINInterfaces, a read-only collection of LIN
 * interfaces with a count, a membership test, an enumerator and item lookup.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmLINInterfaces", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINInterfacesInternal
    {
        int Count
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Count

        /// <summary>
        /// Membership is tested by a user identifier string rather than by an interface object.
        /// </summary>
        [Description("")]
        bool Contains(string UserIdentifer);

        [Description("")]
        IEnumerator GetEnumerator();

        [Description("")]
        IPmLINInterface Item(object Index);

    } // end of interface IPmLINInterfacesInternal
}
