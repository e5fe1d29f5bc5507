/*
 * Declares the three name properties shared by vehicles, the selected vehicle and logical links.
 * Those interfaces repeat the same members in a region of the same name, because COM does not see
 * inherited members.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    //
    // IPmECUDiagnosticsNamedObject interface
    //
    /// <summary>
    /// Represents a torneTec ECU diagnostics test named object.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmECUDiagnosticsNamedObject
    {
        #region IPmECUDiagnosticsNamedObject

        /// <summary>
        /// All three members are get-only strings, so scripts cannot rename objects through this
        /// interface.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsNamedObjectInternal))]
        string ShortName { [Description("TODO: Add scripting description here.")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsNamedObjectInternal))]
        string LongName { [Description("TODO: Add scripting description here.")] get; }

        [MethodOrigin(typeof(IPmECUDiagnosticsNamedObjectInternal))]
        string Description { [Description("TODO: Add scripting description here.")] get; }

        #endregion
    }
}
