/*
 * Collection of clear-all-faults entries that a fault-read service hands out. Scripts can
 * enumerate it, fetch an entry by index, ask for the selected entry, or read Count.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsFaultclearAlls interface
    //
    /// <summary>
    /// Used to erase all faults.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsFaultclearAlls
    {
        /// <summary>
        /// Because the method is named GetEnumerator, COM export gives it the new-enum dispatch id,
        /// so For Each works from scripts.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearAllsInternal))]
        [Description("")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// The index is a VARIANT; the interface itself puts no restriction on its type or range.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearAllsInternal))]
        [Description("")]
        IPmECUDiagnosticsFaultclearAll Item(object Index);

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearAllsInternal))]
        [Description("")]
        IPmECUDiagnosticsFaultclearAll Selected();

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearAllsInternal))]
        [Description("")]
        int Count { [Description("")] get; }
    }
}
