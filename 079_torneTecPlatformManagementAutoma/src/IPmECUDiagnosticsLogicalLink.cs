/*
 * Exposes a logical link of the selected vehicle to COM scripts. Unlike the select-only entries,
 * its Selected flag, protocol and physical connection all have setters. Parent returns another
 * link, so links can be walked upward. The names come from the named-object members declared at
 * the end.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsLogicalLink interface
    //
    /// <summary>
    /// Represents a logical link of the selected vehicle.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsLogicalLink
    {
        [MethodOrigin(typeof(IPmECUDiagnosticsLogicalLinkInternal))]
        ECUDiagnosticsLogicalLinkType Type { [Description("")] get; }

        /// <summary>
        /// The flag is writable here, so scripts change a link's selection by assigning to it;
        /// there is no Select method.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsLogicalLinkInternal))]
        bool Selected { [Description("")] get; set; }

        /// <summary>
        /// Returns a link of the same interface, so a script can walk up the hierarchy one Parent
        /// at a time.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsLogicalLinkInternal))]
        IPmECUDiagnosticsLogicalLink Parent { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsLogicalLinkInternal))]
        ECUDiagnosticsProtocol Protocol { [Description("")] get; set; }

        [MethodOrigin(typeof(IPmECUDiagnosticsLogicalLinkInternal))]
        ECUDiagnosticsPhysicalConnection PhysicalConnection { [Description("")] get; set; }

        /// <summary>
        /// Typed as object, so COM marshals it as a VARIANT; the interface does not fix the runtime
        /// type.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsLogicalLinkInternal))]
        object InterfaceSelection { [Description("")] get; }

        #region IPmECUDiagnosticsNamedObject

        /// <summary>
        /// A COM-exported interface carries only the members it declares itself, so the
        /// named-object members are declared again here instead of being inherited.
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
