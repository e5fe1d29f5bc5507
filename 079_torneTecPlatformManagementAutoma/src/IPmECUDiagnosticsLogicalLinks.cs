/*
 * Collection of logical links, returned by the link selection's LogicalLinks property. Scripts
 * enumerate it, index it or read Count.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsLogicalLinks interface
    //
    /// <summary>
    /// Represents ECU diagnostics logical links.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsLogicalLinks
    {
        /// <summary>
        /// COM export gives a method named GetEnumerator the new-enum dispatch id, which makes For
        /// Each work from scripts.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsLogicalLinksInternal))]
        [Description("")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Index is a VARIANT; any script value can be passed.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsLogicalLinksInternal))]
        [Description("")]
        IPmECUDiagnosticsLogicalLink Item(object Index);

        [MethodOrigin(typeof(IPmECUDiagnosticsLogicalLinksInternal))]
        [Description("")]
        int Count { [Description("")] get; }
    }
}
