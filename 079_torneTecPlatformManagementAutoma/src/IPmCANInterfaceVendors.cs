/*
 * Declares the late-bound COM view of a collection of CAN interface vendors. It is marked
 * dispatch-only, so script clients reach it through IDispatch by member name. Each member carries
 * a MethodOrigin tag naming the internal interface it mirrors. The members give a count, lookup by
 * Item or Contains, and enumeration; none adds or removes entries.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCANInterfaceVendors interface exposes the following members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCANInterfaceVendors
    {
        /// <summary>
        /// COM interop gives a GetEnumerator that returns IEnumerator the new-enum dispatch ID,
        /// which is what lets a script For Each loop walk the vendors.
        /// </summary>
        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANInterfaceVendorsInternal))]
        System.Collections.IEnumerator GetEnumerator();

        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANInterfaceVendorsInternal))]
        bool Contains(string Vendor);

        /// <summary>
        /// Index is typed object, so a COM client can pass any VARIANT; this declaration does not
        /// fix which kinds are accepted.
        /// </summary>
        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANInterfaceVendorsInternal))]
        torneTec.PlatformManagement.Automation.IPmCANInterfaceVendor Item(
            object Index);

        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANInterfaceVendorsInternal))]
        int Count
        {
            [Description("")]
            get;
        }
    }
}
