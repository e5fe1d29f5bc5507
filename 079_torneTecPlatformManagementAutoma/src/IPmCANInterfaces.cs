/*
 * A dispatch-only COM collection of CAN interfaces, shaped like the vendor collection: count,
 * enumeration, Item lookup and Contains. Each member is tagged with the internal interface it
 * mirrors, and none of them changes the set.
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
    /// The torneTec.PlatformManagement.Automation.IPmCANInterfaces interface exposes the following members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCANInterfaces
    {
        /// <summary>
        /// Membership is tested by a user identifier string, not by the object Index that Item
        /// accepts.
        /// </summary>
        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANInterfacesInternal))]
        bool Contains(string UserIdentifer);

        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANInterfacesInternal))]
        System.Collections.IEnumerator GetEnumerator();

        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANInterfacesInternal))]
        torneTec.PlatformManagement.Automation.IPmCANInterface Item(
            object Index);

        /// <summary>
        /// Count is get-only, and its Description attribute sits on the getter rather than on the
        /// property.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANInterfacesInternal))]
        int Count
        {
            [Description("")]
            get;
        }
    }
}
