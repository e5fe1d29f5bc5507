/*
 * Declares the collection of CAN interfaces: a count, enumeration, a Contains check and lookup by
 * an untyped index.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANInterfaces", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANInterfacesInternal
    {
        int Count { [Description("")] get; }
        /// <summary>
        /// Contains is keyed by a user identifier string, the kind of value each IPmCANInterface
        /// exposes through UserIdentifier.
        /// </summary>
        [Description("")]
        bool Contains(string UserIdentifer);
        [Description("")]
        IEnumerator GetEnumerator();
        [Description("")]
        IPmCANInterface Item(object Index);
    }
}
