/*
 * Exposes a read-only collection of IPmXCPSlaveIdentification entries to COM clients. It offers an
 * enumerator, indexed lookup through Item and a Count, and all three are tagged with
 * IPmXCPSlaveIdentificationsInternal.
 */
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPSlaveIdentifications
    {
        /// <summary>
        /// COM interop exports a method named GetEnumerator that returns IEnumerator as the
        /// collection's enumerator, which lets scripting clients walk the entries with for-each.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmXCPSlaveIdentificationsInternal))]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Index is typed object, so late-bound callers can pass any variant; which kinds of index
        /// are accepted is decided by the implementation.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmXCPSlaveIdentificationsInternal))]
        IPmXCPSlaveIdentification Item(object Index);

        [Description("")]
        [MethodOrigin(typeof(IPmXCPSlaveIdentificationsInternal))]
        int Count
        {
            [Description("")]
            get;
        }
    }
}
