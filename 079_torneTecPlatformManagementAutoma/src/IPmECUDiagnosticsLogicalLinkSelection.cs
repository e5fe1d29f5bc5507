/*
 * Groups a vehicle's logical links with one writable switch. It is reached through the selected
 * vehicle's LogicalLinkSelection property.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsLogicalLinkSelection interface
    //
    /// <summary>
    /// Represents a logical link configuration.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsLogicalLinkSelection
    {
        /// <summary>
        /// Both getter and setter are exposed, so scripts can read and change the switch.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsLogicalLinkSelectionInternal))]
        bool CreateVariableDescriptionForSelectedLogicalLinks { [Description("")] get; set; }

        [MethodOrigin(typeof(IPmECUDiagnosticsLogicalLinkSelectionInternal))]
        IPmECUDiagnosticsLogicalLinks LogicalLinks { [Description("")] get; }
    }
}
