/*
 * Collection of environment-read entries, reached through a fault-read service's EnvreadServices
 * property and exposed to scripts by IDispatch only.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsEnvreads interface
    //
    /// <summary>
    /// Used to read the measurement environmental conditions.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsEnvreads
    {
        /// <summary>
        /// The COM type library exporter maps a method named GetEnumerator to the new-enum dispatch
        /// id, which lets scripts loop over the collection with For Each.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsEnvreadsInternal))]
        [Description("")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Index is marshalled as a VARIANT, so a script may pass any type; the interface sets no
        /// rule on which values are valid.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsEnvreadsInternal))]
        [Description("")]
        IPmECUDiagnosticsEnvread Item(object Index);

        [MethodOrigin(typeof(IPmECUDiagnosticsEnvreadsInternal))]
        [Description("")]
        IPmECUDiagnosticsEnvread Selected();

        [MethodOrigin(typeof(IPmECUDiagnosticsEnvreadsInternal))]
        [Description("")]
        int Count { [Description("")] get; }
    }
}
