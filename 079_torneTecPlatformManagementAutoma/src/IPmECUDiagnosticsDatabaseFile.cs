using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface to access a database file to configure an ECU diagnostics database of a diagnostics platform.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmECUDiagnosticsDatabaseFile
    {
        /// <summary>
        /// Gets/sets the full path of the database file.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsDatabaseFileInternal))]
        string FullPath
        {
            // The path can be set after Add, which creates an entry with no path given.
            [Description("")]
            get; set;
        }

        /// <summary>
        /// Gets the date of the database file.
        /// </summary>
        [MethodOrigin(typeof(IPmECUDiagnosticsDatabaseFileInternal))]
        DateTime Date
        {
            // Read-only; the date comes from the file, not from the caller.
            [Description("")]
            get;
        }
    }
}
