/*
 * Declares the vendor collection: a count, enumeration, a membership test by vendor string and
 * lookup by an untyped index.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANInterfaceVendors", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANInterfaceVendorsInternal
    {
        [Description("")]
        int Count { [Description("")] get; }
        [Description("")]
        IEnumerator GetEnumerator();
        /// <summary>
        /// Contains takes a string while Item takes an object, so a name check and an index lookup
        /// use different argument types.
        /// </summary>
        [Description("")]
        bool Contains(string Vendor);
        [Description("")]
        IPmCANInterfaceVendor Item(object Index);
    }
}
