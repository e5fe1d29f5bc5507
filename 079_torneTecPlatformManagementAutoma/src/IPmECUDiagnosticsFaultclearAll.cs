/*
 * Exposes one clear-all-faults entry to COM scripts through IDispatch. It has the same shape as
 * the environment-read entry: names, a read-only selection flag, and Select to change that flag.
 * Entries come from the FaultclearAlls collection, which a fault-read service returns through
 * FaultclearAllServices.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsFaultclearAll interface
    //
    /// <summary>
    /// Used to erase all faults.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsFaultclearAll
    {
        /// <summary>
        /// The selection state can only be changed through this call, because Selected below is
        /// get-only.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearAllInternal))]
        void Select();

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearAllInternal))]
        string DisplayName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearAllInternal))]
        string Description { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearAllInternal))]
        string UniqueName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearAllInternal))]
        string ShortName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearAllInternal))]
        string LongName { [Description("")] get; }

        /// <summary>
        /// The result reflects the most recent Select made on this entry or on a sibling, as the
        /// collection's Selected method reports it.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearAllInternal))]
        bool Selected { [Description("")] get; }
    }
}
