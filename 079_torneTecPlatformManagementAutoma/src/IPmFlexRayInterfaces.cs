/*
 * Collects one vendor's FlexRay interfaces for COM clients: iterate with GetEnumerator, count with
 * Count, fetch one through Item with a variant index, and test with Contains for a string
 * identifier.
 */
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// The collection of the FlexRay interfaces of one vendor.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayInterfaces
    {
        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayInterfacesInternal))]
        IEnumerator GetEnumerator();

        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayInterfacesInternal))]
        bool Contains(string UserIdentifer);

        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayInterfacesInternal))]
        IPmFlexRayInterface Item(object Index);

        [MethodOrigin(typeof(IPmFlexRayInterfacesInternal))]
        int Count { [Description("")] get; }
    }
}
