/*
 * Root of vehicle choice for scripts. It pairs the list of available vehicles with the one
 * currently selected.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsVehicleSelection interface
    //
    /// <summary>
    /// Represents a vehicle configuration.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsVehicleSelection
    {
        /// <summary>
        /// Returns a different interface from the list items, which carries the logical-link
        /// selection.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsVehicleSelectionInternal))]
        IPmECUDiagnosticsSelectedVehicle SelectedVehicle { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsVehicleSelectionInternal))]
        IPmECUDiagnosticsVehicles Vehicles { [Description("")] get; }
    }
}
