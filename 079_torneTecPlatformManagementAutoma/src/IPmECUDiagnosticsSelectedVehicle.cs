/*
 * Exposes the vehicle chosen for a platform to COM scripts. It is the way into logical-link
 * configuration through LogicalLinkSelection, and it reports its names through the named-object
 * members.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsSelectedVehicle interface
    //
    /// <summary>
    /// Represents the selected vehicle for a platform.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsSelectedVehicle
    {
        [MethodOrigin(typeof(IPmECUDiagnosticsSelectedVehicleInternal))]
        IPmECUDiagnosticsLogicalLinkSelection LogicalLinkSelection { [Description("")] get; }

        #region IPmECUDiagnosticsNamedObject

        /// <summary>
        /// These are declared again instead of being inherited, because a COM-exported interface
        /// shows only its own members.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsNamedObjectInternal))]
        string ShortName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsNamedObjectInternal))]
        string LongName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsNamedObjectInternal))]
        string Description { [Description("")] get; }

        #endregion
    }
}
