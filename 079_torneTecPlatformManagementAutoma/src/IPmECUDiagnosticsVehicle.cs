/*
 * Exposes one available vehicle to COM scripts. A script reads its names and calls Select to make
 * it the vehicle reported by the vehicle selection's SelectedVehicle property.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsVehicle interface
    //
    /// <summary>
    /// Represents a vehicle.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsVehicle
    {
        /// <summary>
        /// This is the only mutating member here; it has no Selected flag for reading the state
        /// back.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsVehicleInternal))]
        [Description("")]
        void Select();

        #region IPmECUDiagnosticsNamedObject

        [MethodOrigin(typeof(IPmECUDiagnosticsNamedObjectInternal))]
        string ShortName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsNamedObjectInternal))]
        string LongName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsNamedObjectInternal))]
        string Description { [Description("")] get; }

        #endregion
    }
}
