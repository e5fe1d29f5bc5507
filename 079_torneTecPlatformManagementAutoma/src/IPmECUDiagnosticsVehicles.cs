/*
 * Collection of available vehicles, reached through the vehicle selection's Vehicles property.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsVehicles interface
    //
    /// <summary>
    /// Represents ECU diagnostics vehicles.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsVehicles
    {
        /// <summary>
        /// Because the method is named GetEnumerator, COM export assigns it the new-enum dispatch
        /// id, so scripts can use For Each.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsVehiclesInternal))]
        [Description("")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// The index is marshalled as a VARIANT; the interface itself places no limit on what
        /// scripts pass.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsVehiclesInternal))]
        [Description("")]
        IPmECUDiagnosticsVehicle Item(object Index);

        [MethodOrigin(typeof(IPmECUDiagnosticsVehiclesInternal))]
        [Description("")]
        int Count { [Description("")] get; }
    }
}
