/*
 * Exposes one entry for clearing a single fault to late-bound COM clients. A script reads the
 * entry's names and selection flag and picks it with Select. Entries come from the
 * FaultclearSingles collection, which a fault-read service returns through its
 * FaultclearSingleServices property.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsFaultclearSingle interface
    //
    /// <summary>
    /// Used to erase a single faults.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsFaultclearSingle
    {
        /// <summary>
        /// Select is the only mutating member; Selected below has no setter.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearSingleInternal))]
        void Select();

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearSingleInternal))]
        string DisplayName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearSingleInternal))]
        string Description { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearSingleInternal))]
        string UniqueName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearSingleInternal))]
        string ShortName { [Description("")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearSingleInternal))]
        string LongName { [Description("")] get; }

        /// <summary>
        /// Get-only: scripts see the outcome of Select here but cannot assign it.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsFaultclearSingleInternal))]
        bool Selected { [Description("")] get; }
    }
}
