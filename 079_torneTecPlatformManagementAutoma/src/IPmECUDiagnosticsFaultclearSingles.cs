/*
 * Collection of single-fault-clear entries returned by a fault-read service. Scripts can enumerate
 * it, index it, query Count, or call Selected to get the chosen entry.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsFaultclearSingles interface
    //
    /// <summary>
    /// Used to erase all faults.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsFaultclearSingles
    {
        /// <summary>
        /// COM export gives a method named GetEnumerator the new-enum dispatch id, which is what
        /// lets a script's For Each walk these entries.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearSinglesInternal))]
        [Description("")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Index is passed as a VARIANT, so any script value can be sent; valid values are not
        /// fixed by this interface.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearSinglesInternal))]
        [Description("")]
        IPmECUDiagnosticsFaultclearSingle Item(object Index);

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearSinglesInternal))]
        [Description("")]
        IPmECUDiagnosticsFaultclearSingle Selected();

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearSinglesInternal))]
        [Description("")]
        int Count { [Description("")] get; }
    }
}
