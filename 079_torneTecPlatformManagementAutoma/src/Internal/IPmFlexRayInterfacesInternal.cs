/*
 * Declares the COM dispatch interface named IPmFlexRayInterfaces, a read-only collection of
 * FlexRay interfaces that callers count, enumerate, test for membership and index into.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmFlexRayInterfaces", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayInterfacesInternal
    {
        int Count
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Count

        /// <summary>
        /// Membership is tested by a user identifier string, not by an interface object.
        /// </summary>
        [Description("")]
        bool Contains(string UserIdentifer);

        [Description("")]
        IEnumerator GetEnumerator();

        [Description("")]
        IPmFlexRayInterface Item(object Index);

    } // end of interface IPmFlexRayInterfacesInternal
}
