/*
 * Collects FlexRay interface vendors for COM clients: GetEnumerator iterates them, Count gives
 * their number, Item returns one for a variant index, and Contains tests for a vendor.
 */
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// The collection of the FlexRay interface vendors.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayInterfaceVendors
    {
        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayInterfaceVendorsInternal))]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Takes the vendor as a string, whereas Item takes an object index.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayInterfaceVendorsInternal))]
        bool Contains(string Vendor);

        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayInterfaceVendorsInternal))]
        IPmFlexRayInterfaceVendor Item(object Index);

        [MethodOrigin(typeof(IPmFlexRayInterfaceVendorsInternal))]
        int Count { [Description("")] get; }
    }
}
