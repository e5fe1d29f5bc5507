/*
 * Collection of fault-read services, reached through the configuration's FaultreadServices
 * property. It has no Selected method of its own; the configuration supplies that.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsFaultreadServices interface
    //
    /// <summary>
    /// Used to read faults and their environment.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsFaultreadServices
    {
        /// <summary>
        /// Named GetEnumerator, so COM export assigns it the new-enum dispatch id and scripts can
        /// use For Each.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServicesInternal))]
        [Description("")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// The VARIANT index imposes no type on callers.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServicesInternal))]
        [Description("")]
        IPmECUDiagnosticsFaultreadService Item(object Index);

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultreadServicesInternal))]
        [Description("")]
        int Count { [Description("")] get; }
    }
}
